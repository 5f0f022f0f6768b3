/*
 * Converts lengths in Revit internal units into display values in the active document's length
 * format, and back. Convert uses the document's own formatting when that text parses back to the
 * same value. Otherwise it reformats fractional-inch displays at a finer accuracy, and for other
 * units it returns a plain number in the display unit. ConvertBack parses text back to internal
 * units.
 */
using Autodesk.Revit.DB;

using AlneNex.RoomPro;

using System;
using System.Globalization;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

namespace AlneNex.One.QuickViews.UI.Converters;

public class LengthConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        var doc = ApplicationAgent.Instance.Document;
        if (value is not null)
        {
            var internalValue = (double)value;
            var unitTypeId = SpecTypeId.Length;
            var formatOptions = doc.GetUnits().GetFormatOptions(unitTypeId);
            var unitSymbolTypeId = formatOptions.GetUnitTypeId();
            var valueString = UnitFormatUtils.Format(doc.GetUnits(), unitTypeId, internalValue, false);
            var valueToDouble = UnitUtils.ConvertFromInternalUnits(internalValue, unitSymbolTypeId);

            var isUnitSymbolFeetAndFractionalInches = unitSymbolTypeId == UnitTypeId.FeetFractionalInches;
            var isUnitSymbolFractionalInches = unitSymbolTypeId == UnitTypeId.FractionalInches;
            // The formatted text is parsed back and compared with the input within the
            // application's short curve tolerance, to detect when display rounding lost more than
            // that tolerance.
            if (UnitFormatUtils.TryParse(doc.GetUnits(), unitTypeId, valueString, out var parsed))
            {
                if (System.Math.Abs(internalValue - parsed) < doc.Application.ShortCurveTolerance)
                {
                    return valueString;
                }
                else
                {
                    if (isUnitSymbolFractionalInches || isUnitSymbolFeetAndFractionalInches)
                    {
                        var units = new Units(UnitSystem.Imperial);
                        // 0.5^8 is 1/256, so the accuracy is 0.00390625 for fractional inches
                        // alone, and 1/3072, about 0.000326, for feet and fractional inches.
                        var accuracy = System.Math.Pow(0.5, 8.0);
                        formatOptions.Accuracy = isUnitSymbolFeetAndFractionalInches ? accuracy / 12.0 : accuracy;
                        units.SetFormatOptions(unitTypeId, formatOptions);

                        var formatValueOptions = new FormatValueOptions();
                        formatValueOptions.SetFormatOptions(formatOptions);
                        return UnitFormatUtils.Format(units, unitTypeId, internalValue, true, formatValueOptions);
                    }
                    else
                    {
                        // Returns a double, not text; for example, 1.0 internal foot shown in
                        // millimetres gives 304.8.
                        return valueToDouble;
                    }
                }
            }
            else
            {
                return valueToDouble;
            }

        }
        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var doc = ApplicationAgent.Instance.Document;
        var valueString = value?.ToString();
        if (valueString == null) return default!;
        else
        {
            // A null value returns null, and text that does not parse returns Binding.DoNothing so
            // the source keeps its value; parsed values are in internal units.
            if (!UnitFormatUtils.TryParse(doc.GetUnits(), SpecTypeId.Length, valueString, out var internalValue))
            {
                return Binding.DoNothing;
            }
            return internalValue;
        }
    }
}
