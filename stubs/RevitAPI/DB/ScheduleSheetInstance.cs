// Revit API stand-in (host program): a schedule placed on a sheet.
namespace Autodesk.Revit.DB
{
    public class ScheduleSheetInstance : Element
    {
        public ElementId ScheduleId { get; internal set; } = ElementId.InvalidElementId;
        public XYZ Point { get; set; } = XYZ.Zero;
        public ViewportRotation Rotation { get; set; } = ViewportRotation.None;
        public bool IsTitleblockRevisionSchedule { get; set; }
        public int SegmentIndex { get; set; }

        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin) =>
            document.Add(new ScheduleSheetInstance { ScheduleId = scheduleId, OwnerViewId = viewSheetId, Point = origin, Name = document.GetElement(scheduleId)?.Name ?? string.Empty });

        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin, int segmentIndex)
        {
            var instance = Create(document, viewSheetId, scheduleId, origin);
            instance.SegmentIndex = segmentIndex;
            return instance;
        }

        internal override bool DependsOn(Element element) => element.Id == ScheduleId || element.Id == OwnerViewId;
    }
}
