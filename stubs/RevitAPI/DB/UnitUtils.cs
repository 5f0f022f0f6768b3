// Revit API stand-in (host program): conversion between internal units (feet, radians) and display units.
namespace Autodesk.Revit.DB
{
    public static class UnitUtils
    {
        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value * UnitTypeId.PerInternal(unitTypeId);
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value / UnitTypeId.PerInternal(unitTypeId);
        public static double Convert(double value, ForgeTypeId currentUnitTypeId, ForgeTypeId desiredUnitTypeId) =>
            ConvertFromInternalUnits(ConvertToInternalUnits(value, currentUnitTypeId), desiredUnitTypeId);
        public static bool IsMeasurableSpec(ForgeTypeId specTypeId) =>
            specTypeId != null && specTypeId.TypeId.StartsWith("autodesk.spec.aec");
        public static bool IsUnit(ForgeTypeId unitTypeId) => unitTypeId != null && unitTypeId.TypeId.StartsWith("autodesk.unit.unit");
        public static ForgeTypeId GetDiscipline(ForgeTypeId specTypeId) =>
            new ForgeTypeId(specTypeId != null && specTypeId.TypeId.Contains(".structural") ? "autodesk.spec.discipline:structural-1.0.0" : "autodesk.spec.discipline:common-1.0.0");
        public static string GetTypeCatalogStringForSpec(ForgeTypeId specTypeId) => "OTHER";
    }
}
