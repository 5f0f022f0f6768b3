/*
 * Declares a validation rule that adds no members of its own.
 */
using System.Globalization;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.ValidationRules;

public class CustomParameterValidationRule : ValidationRule
{
    /// <summary>
    /// Any custom text is accepted.
    /// </summary>
    public override ValidationResult Validate(object value, CultureInfo cultureInfo) => ValidationResult.ValidResult;
}
