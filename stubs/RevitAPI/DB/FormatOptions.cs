// Revit API stand-in (host program): how values of a spec are shown.
namespace Autodesk.Revit.DB
{
    public class FormatOptions : APIObject
    {
        public FormatOptions() : this(UnitTypeId.General) { }
        public FormatOptions(ForgeTypeId unitTypeId) { UnitTypeIdValue = unitTypeId; }
        public FormatOptions(ForgeTypeId unitTypeId, ForgeTypeId symbolTypeId) { UnitTypeIdValue = unitTypeId; SymbolTypeIdValue = symbolTypeId; }
        private ForgeTypeId UnitTypeIdValue { get; set; }
        private ForgeTypeId SymbolTypeIdValue { get; set; } = new ForgeTypeId();
        public bool UseDefault { get; set; }
        public double Accuracy { get; set; } = 0.01;
        public ForgeTypeId GetUnitTypeId() => UnitTypeIdValue;
        public void SetUnitTypeId(ForgeTypeId unitTypeId) { UnitTypeIdValue = unitTypeId; }
        public bool CanHaveSymbol() => UnitTypeIdValue != UnitTypeId.FeetFractionalInches && UnitTypeIdValue != UnitTypeId.MetersCentimeters && UnitTypeIdValue != UnitTypeId.General;
        public ForgeTypeId GetSymbolTypeId() => SymbolTypeIdValue;
        public void SetSymbolTypeId(ForgeTypeId symbolTypeId) { SymbolTypeIdValue = symbolTypeId; }
    }
}
