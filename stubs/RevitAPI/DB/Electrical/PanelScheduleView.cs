// Revit API stand-in (host program): the schedule view of an electrical panel.
namespace Autodesk.Revit.DB.Electrical
{
    public class PanelScheduleView : TableView
    {
        public ElementId GetPanel() => PanelId;
        /// <summary>Stand-in: the panel the schedule lists.</summary>
        public ElementId PanelId { get; set; } = ElementId.InvalidElementId;
    }
}
