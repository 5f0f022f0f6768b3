/*
 * The lower-left corner of the schedule's extent on its sheet.
 */
using Autodesk.Revit.DB;

namespace Markers
{
    internal partial class SchedulePort
    {
        protected override XYZ ComputeViewPortMinPoint() => this.PortElementAsT.get_BoundingBox(this.Sheet)?.Min;
    }
}
