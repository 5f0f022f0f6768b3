/*
 * A WPF validation rule that reports a failure, with an empty message, only for empty text.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.UI.ValidationRules
{
    public class IntegerValidation : ValidationRule
    {
        public IntegerValidation() { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var textValue = Convert.ToString(value);
            int res ;
            if (!int.TryParse(textValue, out res))
            {
                // Text that parses as an int never reaches here; of the rest, only the empty
                // string fails, and every other input falls through to the valid result.
                if (string.Equals(textValue, ""))
                {
                    return new ValidationResult(false, "");
                }                    
            }
            return new ValidationResult(true,null);
        }
    }
}
