// Revit API stand-in (host program): formats and parses values in the document's display units.
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public static class UnitFormatUtils
    {
        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing) =>
            Format(units, specTypeId, value, forEditing, null);

        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing, FormatValueOptions options)
        {
            var unit = (options?.GetFormatOptions() ?? units.GetFormatOptions(specTypeId)).GetUnitTypeId();
            return UnitUtils.ConvertFromInternalUnits(value, unit).ToString("0.###", CultureInfo.CurrentCulture);
        }

        public static bool TryParse(Units units, ForgeTypeId specTypeId, string stringToParse, out double value)
        {
            value = 0;
            if (!double.TryParse(stringToParse, NumberStyles.Float, CultureInfo.CurrentCulture, out var display)) return false;
            value = UnitUtils.ConvertToInternalUnits(display, units.GetFormatOptions(specTypeId).GetUnitTypeId());
            return true;
        }

        public static bool TryParse(Units units, ForgeTypeId specTypeId, string stringToParse, out double value, out string message)
        {
            message = null;
            var ok = TryParse(units, specTypeId, stringToParse, out value);
            if (!ok) message = "The value could not be parsed.";
            return ok;
        }
    }
}
