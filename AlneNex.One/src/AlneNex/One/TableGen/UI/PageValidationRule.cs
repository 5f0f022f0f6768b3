/*
 * Accepts a page list made only of digits, commas and hyphens, such as 1,3-5, and rejects anything
 * else with the page message; null is treated as empty text.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using AlneNex.One.Internationalized;

namespace AlneNex.One.TableGen.UI
{
    public class PageValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
			if ( value == null ) value = "";

			var pageString = $"{value}";
				
			// The character class may repeat zero times, so an empty string also matches and
			// passes.
			var r = new Regex(@"^[\d,-]*$");

			var isNumeric = r.IsMatch(pageString);

			if (isNumeric == false)
			{
					return new ValidationResult(false, TableGenStrings.Page_field_must_be_supplied);
			}

            return new ValidationResult(true, null);
        }
    }
}
