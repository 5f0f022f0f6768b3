/*
 * Rejects a digit-count entry that is null, empty, not a valid integer or zero, checking in that order, and
 * accepts any other value with no error message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.ValidationRules;

public class CounterNumberOfDigitsValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        if (value?.ToString() is not {} s)
            return new ValidationResult(false, "Null value is not allowed");

        if (s == "")
        {
            return new ValidationResult(false, "Counter must have at least 1 digit");
        }

        // Leading zeros still count as zero: "0" and "00" both fail here.
        if (!int.TryParse(s, out var digits) || digits == 0)
        {
            return new ValidationResult(false, "Number of digits must be at least 1");
        }

        return new ValidationResult(true, null);
    }
}
