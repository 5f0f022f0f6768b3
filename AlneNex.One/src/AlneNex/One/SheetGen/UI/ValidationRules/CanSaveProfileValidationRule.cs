/*
 * Validates a proposed profile name against the existing profiles and writes the outcome into
 * CanSaveValidationProperties, where CanSave, the save button caption and the error type are read.
 * An empty name is an error. An existing name is a warning that still allows saving as an update.
 * Any other name is valid.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using Strings = AlneNex.One.SheetGen.Labels;

namespace AlneNex.One.SheetGen.UI.ValidationRules
{
    /// <summary>
    /// ContentProperty lets the properties object be written as the rule's XAML content.
    /// </summary>
    [ContentProperty(nameof(Properties))]
    public class CanSaveProfileValidationRule : ValidationRule
    {
        CanSaveValidationProperties _properties;
        public CanSaveValidationProperties Properties { get => _properties; set => _properties = value; }
        public CanSaveProfileValidationRule() : base() { }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var valueString = (value as string)?.Trim();

            if (valueString is null)
            {
                Properties.CanSave = false;
                Properties.SaveButtonText = Strings.Save;
                Properties.ErrorType = ErrorType.Error;
                return new ValidationResult(false, Strings.TextBoxProfileConrols_ValidationEmpty);
            }

            if (valueString.Equals(string.Empty))
            {
                Properties.CanSave = false;
                Properties.SaveButtonText = Strings.Save;
                Properties.ErrorType = ErrorType.Error;
                return new ValidationResult(false, Strings.TextBoxProfileConrols_ValidationEmpty);
            }

            // Both sides are trimmed and compared case-sensitively, so "Main " matches an existing
            // "Main" but "main" does not.
            if (!string.IsNullOrEmpty(valueString.Trim()) &&
                Properties.Profiles.Select(pr => pr.Name.Trim()).Contains(valueString.Trim()))
            {
                Properties.SaveButtonText = Strings.Update;
                Properties.CanSave = true;
                Properties.ErrorType = ErrorType.Warning;
                return new ValidationResult(false, Strings.TextBoxProfileConrols_ValidationWarning);
            }

            Properties.SaveButtonText = Strings.Save;
            Properties.CanSave = true;
            return new ValidationResult(true, null);
        }
    }
}
