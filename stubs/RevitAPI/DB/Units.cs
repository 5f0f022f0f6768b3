// Revit API stand-in (host program): the display units of a document.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Units : APIObject
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> options = new Dictionary<ForgeTypeId, FormatOptions>();
        public Units(UnitSystem unitSystem) { UnitSystem = unitSystem; }
        public UnitSystem UnitSystem { get; }
        public DecimalSymbol DecimalSymbol { get; set; } = DecimalSymbol.Dot;
        public DigitGroupingSymbol DigitGroupingSymbol { get; set; } = DigitGroupingSymbol.Comma;
        public DigitGroupingAmount DigitGroupingAmount { get; set; } = DigitGroupingAmount.Three;
        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId) =>
            options.TryGetValue(specTypeId, out var o) ? o : new FormatOptions(UnitSystem == UnitSystem.Metric && specTypeId == SpecTypeId.Length ? UnitTypeId.Millimeters : specTypeId == SpecTypeId.Length ? UnitTypeId.Feet : UnitTypeId.General);
        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions formatOptions) { options[specTypeId] = formatOptions; }
        public static bool IsModifiableSpec(ForgeTypeId specTypeId) => UnitUtils.IsMeasurableSpec(specTypeId);
    }

    public enum DecimalSymbol { Dot = 0, Comma = 1 }
    public enum DigitGroupingSymbol { Dot = 0, Comma = 1, Apostrophe = 2, Space = 3, Tick = 4 }
    public enum DigitGroupingAmount { Three = 0, Two = 1 }
}
