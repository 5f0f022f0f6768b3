// Revit API stand-in (host program): the view range of a plan view.
namespace Autodesk.Revit.DB
{
    public class PlanViewRange : APIObject
    {
        public ElementId GetLevelId(PlanViewPlane planViewPlane) => ElementId.InvalidElementId;
        public double GetOffset(PlanViewPlane planViewPlane) => 0;
        public void SetLevelId(PlanViewPlane planViewPlane, ElementId levelId) { }
        public void SetOffset(PlanViewPlane planViewPlane, double offset) { }
    }

    public enum PlanViewPlane { TopClipPlane = 0, CutPlane = 1, BottomClipPlane = 2, UnderlayBottom = 3, ViewDepthPlane = 4 }
}
