// Revit API stand-in (host program): a string property of an appearance asset.
namespace Autodesk.Revit.Utility
{
    public class AssetPropertyString
    {
        public string Name { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
