/*
 * The rest of the sheet deleter and data collector: asking before the open sheet is deleted, and
 * telling sheet schedules from the other schedules.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Support
{
    internal partial class SheetInfoDeleter
    {
        /// <summary>
        /// Only an explicit yes deletes the sheet shown in the active view.
        /// </summary>
        private static bool ConfirmActiveSheetDeletion()
        {
            return TaskDialog.Show("SheetGen_Delete", nameof(ConfirmActiveSheetDeletion),
                       TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.Yes;
        }
    }

    internal partial class SheetDataCollector
    {
        /// <summary>
        /// A schedule of sheets, not a view template or a revision schedule.
        /// </summary>
        private static bool IsSheetSchedule(ViewSchedule schedule)
        {
            return !schedule.IsTemplate
                   && schedule.Definition != null
                   && schedule.Definition.CategoryId.Value == (long)BuiltInCategory.OST_Sheets;
        }
    }
}
