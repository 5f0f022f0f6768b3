/*
 * Filters and names schedules for export. A ViewSchedule passes only when its view type is
 * Schedule, Holder1453.IsSpecialSchedule is false and Holder0922.IsTemplate is false; the && chain
 * stops at the first test that fails. Names are read with SharedHolder266.GetName and then passed
 * through SheetSlot421.FormatName.
 */
using System;
using Autodesk.Revit.DB;

namespace Support;

internal static class ViewScheduleState
{
    [Serializable]
    internal sealed class ViewScheduleFilters
    {
        public static Func<Element, bool> IsScheduleElement;

        public static Func<ViewSchedule, bool> IsExportableSchedule;

        public static Func<Element, string> ScheduleElementName;

        public static readonly ViewScheduleFilters DefaultViewScheduleFilters = InstanceHolder3006.CreateViewScheduleFilters();

        internal bool IsExportableViewSchedule(ViewSchedule a)
        {
            return Holder1444.GetViewType(a) == ViewType.Schedule
                && !Holder1453.IsSpecialSchedule(a)
                && !Holder0922.IsTemplate(a);
        }

        internal string GetScheduleElementName(Element a)
        {
            return SheetSlot421.FormatName(SharedHolder266.GetName(a));
        }
    }
}
