/*
 * Wraps a schedule instance on a sheet and passes it to the base, which rejects null.
 */
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews.Models;

namespace Markers
{
    internal partial class SchedulePort : PortBase<ScheduleSheetInstance>
    {
        public SchedulePort(ScheduleSheetInstance portElement) : base(portElement)
        {
        }
    }
}
