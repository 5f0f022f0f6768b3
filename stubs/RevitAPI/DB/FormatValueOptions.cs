// Revit API stand-in (host program): options of UnitFormatUtils.Format.
namespace Autodesk.Revit.DB
{
    public class FormatValueOptions : APIObject
    {
        private FormatOptions formatOptions;
        public bool AppendUnitSymbol { get; set; }
        public FormatOptions GetFormatOptions() => formatOptions;
        public void SetFormatOptions(FormatOptions options) { formatOptions = options; }
    }
}
