// Revit API stand-in (host program): the order a browser organization sorts its items in.
namespace Autodesk.Revit.DB
{
    public enum SortingOrder { Ascending = 0, Descending = 1 }
}
