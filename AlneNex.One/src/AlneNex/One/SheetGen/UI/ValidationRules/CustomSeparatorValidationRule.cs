/*
 * Holds a pattern check that accepts only letters, digits, whitespace and commas, with empty text
 * matching too.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.ValidationRules;

public class CustomSeparatorValidationRule : ValidationRule
{
    private bool IsValidInput(string input)
    {
        Regex regex = new Regex(@"^[a-zA-Z0-9\s,]*$");
        return regex.IsMatch(input);
    }

    public override ValidationResult Validate(object value, CultureInfo cultureInfo) =>
        IsValidInput(value as string ?? string.Empty)
            ? ValidationResult.ValidResult
            : new ValidationResult(false, Labels.InvalidSeparator);
}
