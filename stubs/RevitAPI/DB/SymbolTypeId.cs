// Revit API stand-in (host program): the identifiers of unit symbols used.
namespace Autodesk.Revit.DB
{
    public static class SymbolTypeId
    {
        public static ForgeTypeId FTsqIn => new ForgeTypeId("autodesk.unit.symbol:ftsqIn-1.0.0");
    }
}
