// Revit API stand-in (host program): a dimension of a fabrication part.
namespace Autodesk.Revit.DB
{
    public class FabricationDimensionDefinition : APIObject
    {
        public string Name { get; set; } = string.Empty;
        public FabricationDimensionType DimensionType { get; set; } = FabricationDimensionType.Standard;
    }

    public enum FabricationDimensionType { Standard = 0, Option = 1 }
}
