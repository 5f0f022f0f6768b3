/*
 * Callback raised when a task ends, carrying the resulting selection info.
 */
using AlneNex.One.OneFilter.CommonLibrary.Models;

namespace AlneNex.One.OneFilter.CommonLibrary.ExternalEvents
{
    public delegate void TaskFinishedHandler(SelectionInfo selection);
}
