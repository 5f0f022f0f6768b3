/*
 * Rejects blank view names and names that contain any character from
 * ViewConstants.InvalidViewNameCharacters.
 */
using System.Globalization;
using System.Windows.Controls;
using AlneNex.One.Revit.Helpers;

namespace AlneNex.One.SectionBox.UI.ValidationRules;

public class ViewNameValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        // A value that is not a string becomes null here and is reported as missing.
        string text = value as string;

        if (string.IsNullOrWhiteSpace(text))
        {
            return new ValidationResult(false, StringResources.EnterViewName);
        }

        if (text.IndexOfAny(ViewConstants.InvalidViewNameCharacters) != -1)
        {
            return new ValidationResult(false, StringResources.InvalidViewNameCharacters);
        }

        return new ValidationResult(true, string.Empty);
    }
}
