// Revit API stand-in (host program): options of importing a DWG or DXF file.
namespace Autodesk.Revit.DB
{
    public class DWGImportOptions : BaseImportOptions
    {
        public ImportColorMode ColorMode { get; set; } = ImportColorMode.Preserved;
        public ImportUnit Unit { get; set; } = ImportUnit.Default;
        public bool OrientToView { get; set; } = true;
        public ImportPlacement Placement { get; set; } = ImportPlacement.Origin;
        public bool ThisViewOnly { get; set; }
    }

    public class BaseImportOptions : APIObject { }
    public enum ImportColorMode { Inverted = 0, Preserved = 1, BlackAndWhite = 2 }
    public enum ImportUnit { Default = 0, Foot = 1, Inch = 2, Meter = 3, Decimeter = 4, Centimeter = 5, Millimeter = 6, Custom = 7 }
    public enum ImportPlacement { Origin = 0, Centered = 1, Shared = 2, Site = 3 }
}
