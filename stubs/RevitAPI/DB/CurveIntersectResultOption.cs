// Revit API stand-in (host program): how much a curve intersection reports.
namespace Autodesk.Revit.DB
{
    public enum CurveIntersectResultOption { Simple = 0, Detailed = 1 }
}
