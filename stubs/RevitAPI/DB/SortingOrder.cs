// Revit API stand-in (host program): ascending or descending.
namespace Autodesk.Revit.DB
{
    public enum SortingOrder { Ascending = 0, Descending = 1 }
}
