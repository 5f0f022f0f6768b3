// Revit API stand-in (host program): how a view is duplicated.
namespace Autodesk.Revit.DB
{
    public enum ViewDuplicateOption { Duplicate = 0, AsDependent = 1, WithDetailing = 2 }
}
