// Revit API stand-in (host program): how a field holds its values.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType { Simple = 0, Array = 1, Map = 2 }
}
