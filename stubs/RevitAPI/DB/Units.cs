// Revit API stand-in (host program): the display units of a document.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Units : APIObject
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> options = new Dictionary<ForgeTypeId, FormatOptions>();
        public Units(UnitSystem unitSystem) { UnitSystem = unitSystem; }
        public UnitSystem UnitSystem { get; }
        public char DecimalSymbol { get; set; } = '.';
        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId) =>
            options.TryGetValue(specTypeId, out var o) ? o : new FormatOptions(UnitSystem == UnitSystem.Metric && specTypeId == SpecTypeId.Length ? UnitTypeId.Millimeters : specTypeId == SpecTypeId.Length ? UnitTypeId.Feet : UnitTypeId.General);
        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions formatOptions) { options[specTypeId] = formatOptions; }
        public static bool IsModifiableSpec(ForgeTypeId specTypeId) => UnitUtils.IsMeasurableSpec(specTypeId);
    }
}
