// Revit API stand-in (host program): metric or imperial units.
namespace Autodesk.Revit.DB
{
    public enum UnitSystem { Imperial = 0, Metric = 1 }
}
