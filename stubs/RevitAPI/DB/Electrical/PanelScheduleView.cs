// Revit API stand-in (host program): the panel schedule of an electrical panel.
namespace Autodesk.Revit.DB.Electrical
{
    public class PanelScheduleView : TableView
    {
        public PanelScheduleView() { ViewType = ViewType.PanelSchedule; }
        public ElementId GetPanel() => PanelId;
        /// <summary>Stand-in: the panel the schedule is of.</summary>
        public ElementId PanelId { get; set; } = ElementId.InvalidElementId;
        public static PanelScheduleView CreateInstanceView(Document document, ElementId panelId) =>
            document.Add(new PanelScheduleView { PanelId = panelId, Name = document.GetElement(panelId)?.Name ?? "Panel Schedule" });
    }
}
