/*
 * Rejects a starting-number entry only when it is null or the empty string; every other text,
 * whitespace included, passes with no error message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.ValidationRules;

public class CounterStartingNumberValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        return
            value?.ToString() switch
            {
                null => new ValidationResult(false, "Null value is not allowed"),
                "" => new ValidationResult(false, "Counter must start with a number"),
                _ => new ValidationResult(true, null)
            }
            ;
    }
}
