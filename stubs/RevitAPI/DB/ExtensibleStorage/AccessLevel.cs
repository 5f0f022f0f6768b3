// Revit API stand-in (host program): who may read or write a schema's entities.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public = 1, Vendor = 2, Application = 3 }
}
