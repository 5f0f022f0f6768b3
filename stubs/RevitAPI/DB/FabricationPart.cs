// Revit API stand-in (host program): a fabrication part (MEP fabrication).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FabricationPart : Element
    {
        public string ItemNumber { get; set; } = string.Empty;
        public IList<FabricationDimensionDefinition> GetDimensions() => new List<FabricationDimensionDefinition>();
        public double GetDimensionValue(FabricationDimensionDefinition dimension) => 0;
    }
}
