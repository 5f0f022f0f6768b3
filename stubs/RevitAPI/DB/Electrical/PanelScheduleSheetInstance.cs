// Revit API stand-in (host program): a panel schedule placed on a sheet.
namespace Autodesk.Revit.DB.Electrical
{
    public class PanelScheduleSheetInstance : Element
    {
        public ElementId ScheduleId { get; internal set; } = ElementId.InvalidElementId;
        public XYZ Origin { get; set; } = XYZ.Zero;
        public ViewportRotation Rotation { get; set; } = ViewportRotation.None;

        public static PanelScheduleSheetInstance Create(Document document, ElementId scheduleId, View sheet) =>
            document.Add(new PanelScheduleSheetInstance { ScheduleId = scheduleId, OwnerViewId = sheet.Id, Name = document.GetElement(scheduleId)?.Name ?? string.Empty });

        internal override bool DependsOn(Element element) => element.Id == ScheduleId || element.Id == OwnerViewId;
    }
}
