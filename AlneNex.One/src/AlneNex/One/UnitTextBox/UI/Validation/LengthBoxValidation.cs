/*
 * Two WPF validation rules check typed text as a length in the active document's units by asking
 * LengthStringConverter to parse it. A failure becomes an ErrorObject of type Error that the error
 * converters display.
 */
using System.Windows.Controls;

namespace AlneNex.One.UnitTextBox.UI.Validation
{
    public class LengthBoxValidation : ValidationRule
    {
        /// <summary>
        /// With the default ValidationStep, value is the raw text before any converter runs. A null
        /// or non-string value and a zero length fail with the shared invalid-length message, and a
        /// parse failure carries the converter's own error text.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) 
        {
            string valueStr = value as string;
            if (valueStr is null) 
                return new ValidationResult(
                    false,
                    new ErrorObject(StringTable.LengthStringInValid, ErrorType.Error));

            if (LengthStringConverter.TryConvertText(LengthStringConverter.CurrentDoc, LengthStringConverter.DocumentUnits, valueStr, out double length, out string error))
                return length != 0
                    ? new ValidationResult(true,null)
                    : new ValidationResult(
                        false,
                        new ErrorObject(StringTable.LengthStringInValid, ErrorType.Error));
            else 
                return new ValidationResult(
                    false, 
                    new ErrorObject(error, ErrorType.Error));
        }
    }
    /// <summary>
    /// Runs the same null check and conversion as LengthBoxValidation, but accepts a zero length.
    /// </summary>
    public class LengthBoxValidationAcceptZero : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string valueStr = value as string;

            if (valueStr is null)
                return new ValidationResult(
                    false, 
                    new ErrorObject(StringTable.LengthStringInValid, ErrorType.Error));

            if (LengthStringConverter.TryConvertText(LengthStringConverter.CurrentDoc, LengthStringConverter.DocumentUnits, valueStr, out double _, out string error))
                return new ValidationResult(true, null);
            else 
                return new ValidationResult(
                    false, 
                    new ErrorObject(error, ErrorType.Error));
        }
    }
}
