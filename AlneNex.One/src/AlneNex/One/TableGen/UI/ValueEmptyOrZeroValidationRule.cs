/*
 * Rejects a field whose text does not parse to a whole number greater than zero, showing the
 * empty-or-zero message; null is treated as empty text.
 */
using System.Windows.Controls;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.TableGen.UI
{
    public class ValueEmptyOrZeroValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if(value == null) value = "";

            var viewNumString = $"{value}";
			
            var parseSuccess = int.TryParse(viewNumString, out var parsedValue);
            
			// A failed TryParse sets parsedValue to 0, so empty or non-numeric text such as abc is
			// rejected by this same check, along with 0 and -3.
			if (parsedValue <= 0)
            {
                return new ValidationResult(false, LangDictCommon.ValueCannotBeEmptyOrZero);
            }
            
            return new ValidationResult(true, null);
        }
    }
}
