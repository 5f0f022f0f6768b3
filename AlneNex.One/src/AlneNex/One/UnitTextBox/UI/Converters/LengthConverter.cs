/*
 * Converts between a length in Revit internal units and the text shown for it. Convert formats
 * with the document's settings, then parses that text back through LengthStringConverter. If the
 * result drifts and the display uses fractional inches, it reformats at a finer accuracy;
 * otherwise it falls back to the plain number. ConvertBack parses typed text with the same
 * converter.
 */
using Autodesk.Revit.DB;

using System;
using System.Globalization;
using System.Windows.Data;

using Units = Autodesk.Revit.DB.Units;

namespace AlneNex.One.UnitTextBox.UI.Converters
{
    public class LengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-double values show as empty text.
            if (value is not double doubleValue)
            {
                return string.Empty;
            }


            // Step 1: Get ForgeTypeID for unit and symbol
            ForgeTypeId unitId = LengthStringConverter.DocumentUnits;
            FormatOptions fmtOpt = FormatValueOptionsExtension
                .GetGlobalFormatingFor(LengthStringConverter.CurrentDoc, unitId);

            ForgeTypeId symbolId = fmtOpt.GetUnitTypeId();
            // rounded is the value in the display unit, returned whenever the formatted text is
            // not used.
            double rounded = UnitUtils.ConvertFromInternalUnits(doubleValue, symbolId);

            // The true argument asks Revit for the editing form of the text.
            string output = UnitFormatUtils.Format(LengthStringConverter.CurrentDoc, unitId, doubleValue, true);

            //  Check if value is a fraction value
            bool useInchDefaults = symbolId == UnitTypeId.FractionalInches;
            bool useFeetDefaults = symbolId == UnitTypeId.FeetFractionalInches;

            // Step 2: Try convert the string representation back to double using sim unit string
            if (LengthStringConverter.TryConvertText(LengthStringConverter.CurrentDoc, unitId, output, out double parsed))
            {

                // check if value is almost equal to the double value
                if (MathExtensions.AlmostEqualsDoubleMillimeterUnit(doubleValue, parsed))
                {
                    // The text parses back to nearly the original value, so the document's
                    // rounding is kept and the text is shown.
                    return output;
                }

                // if fraction is the correct format use fraction defaults
                if (useInchDefaults || useFeetDefaults)
                {
                    // Create a local unit instance for computing fractions
                    Units localUnit = new(UnitSystem.Imperial);

                    // 0.5^8 = 1/256, which gives an accuracy of 1/256 for fractional inches and
                    // 1/3072 for feet and fractional inches. These options go on a standalone
                    // Imperial Units object used only for this format call.
                    double fraction = Math.Pow(0.5, 8);
                    // apply format changes to measure fraction
                    fmtOpt.Accuracy = useInchDefaults ?
                        fraction : fraction / 12;
                    // set the new settings back into the local unit format
                    localUnit.SetFormatOptions(unitId, fmtOpt);

                    // convert to local format options
                    FormatValueOptions fmtValOpt = new();
                    fmtValOpt.SetFormatOptions(fmtOpt);

                    // convert and return the readable value
                    output = UnitFormatUtils.Format(
                        localUnit,
                        unitId,
                        doubleValue,
                        true,
                        fmtValOpt);
                    return output;
                }

                // A non-fractional display whose text drifted, and below it text that does not
                // parse back, both return the raw number.
                return rounded;
            }
            return rounded;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string stringValue)
            {
                return null;
            }

            // Unparseable text returns Binding.DoNothing, so the source keeps its value while the
            // validation rule reports the error. A non-string gives null.
            if (LengthStringConverter.TryConvertText(LengthStringConverter.CurrentDoc, LengthStringConverter.DocumentUnits, stringValue, out double result))
            {
                return result;
            }
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
