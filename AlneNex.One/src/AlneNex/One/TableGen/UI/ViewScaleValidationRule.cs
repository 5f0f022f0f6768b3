/*
 * Requires a scale in the field: null or empty text fails with the must-be-supplied message, and a
 * whole number outside 1 to 24000 fails as invalid.
 */
using System;
using System.Windows.Controls;
using AlneNex.One.Internationalized;

namespace AlneNex.One.TableGen.UI
{
    public class ViewScaleValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
			if ( value == null ) value = "";

			var fieldString = $"{value}";
			
			if (String.IsNullOrEmpty(fieldString))
			{
					return new ValidationResult(false, TableGenStrings.Spreadsheet_scale_must_be_supplied);
			}
			
			var isNumeric = int.TryParse(fieldString, out var parsedValue);
			
			// Text that is not a whole number, such as 1.5 or abc, fails as invalid without
			// reaching the range check.
			if (isNumeric)
			{
				// Both ends are inclusive: 1 and 24000 pass, while 0 and 24001 fail.
				if (parsedValue < 1 || parsedValue > 24000) 
				{
						return new ValidationResult(false, TableGenStrings.Spreadsheet_scale_is_invalid);
				}
			}
			else
			{
				return new ValidationResult(false, TableGenStrings.Spreadsheet_scale_is_invalid);
			}

            return new ValidationResult(true, null);
        }
    }
}
