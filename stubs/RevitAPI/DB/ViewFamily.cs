// Revit API stand-in (host program): the families of view types.
namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid = 0, ThreeDimensional = 102, Walkthrough = 103, ImageView = 104, Schedule = 105, CostReport = 106, Sheet = 107, Drafting = 108,
        Legend = 109, FloorPlan = 110, CeilingPlan = 111, AreaPlan = 112, Elevation = 113, Section = 114, Detail = 115, StructuralPlan = 116,
        GraphicalColumnSchedule = 117, PanelSchedule = 118,
    }
}
