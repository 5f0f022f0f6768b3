/*
 * Callbacks for read progress as an integer percent and for task completion; these share names
 * with the ramp model delegates but are separate types, so one does not convert to the other.
 */
namespace AlneNex.One.OneFilter.UI.Windows
{
    public delegate void ReadProgressHandler(int percent);

    public delegate void TaskFinishedHandler();
}
