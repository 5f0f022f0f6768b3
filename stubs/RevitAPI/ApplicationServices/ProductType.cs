// Revit API stand-in (host program): which product the session is.
namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType { Unknown = 0, Revit = 1, MEP = 2, Architecture = 3, Structure = 4, LT = 5 }
}
