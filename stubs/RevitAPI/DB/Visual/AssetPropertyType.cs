// Revit API stand-in (host program): the kinds of appearance asset properties.
namespace Autodesk.Revit.DB.Visual
{
    public enum AssetPropertyType { Unknown = 0, Boolean = 2, Enumeration = 3, Integer = 4, Float = 5, Double1 = 6, String = 11 }
}
