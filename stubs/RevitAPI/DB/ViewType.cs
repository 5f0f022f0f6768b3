// Revit API stand-in (host program): the kinds of views.
namespace Autodesk.Revit.DB
{
    public enum ViewType
    {
        Undefined = 0, FloorPlan = 1, EngineeringPlan = 115, AreaPlan = 116, CeilingPlan = 2, Elevation = 3, Section = 117, Detail = 118,
        ThreeD = 4, Schedule = 5, DraftingView = 10, DrawingSheet = 6, Legend = 11, Report = 8, ProjectBrowser = 7, SystemBrowser = 12,
        CostReport = 244, LoadsReport = 245, PresureLossReport = 246, ColumnSchedule = 124, PanelSchedule = 123, Walkthrough = 125,
        Rendering = 121, SystemsAnalysisReport = 247, Internal = 214,
    }
}
