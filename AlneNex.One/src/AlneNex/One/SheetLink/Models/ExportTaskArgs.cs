/*
 * Task-finished arguments carrying an exported file path and whether to open it.
 */
using AlneNex.One.Revit.Interfaces;

namespace AlneNex.One.SheetLink.Models
{
    public class ExportTaskArgs : ITaskFinishedArgs
    {
        public string FilePath { get; set; }

        public bool OpenFile { get; set; }
    }
}
