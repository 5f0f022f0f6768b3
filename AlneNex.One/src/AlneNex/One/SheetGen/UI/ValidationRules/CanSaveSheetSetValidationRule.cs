/*
 * Checks a sheet set name against SheetsSets. Empty or whitespace names fail as errors. A name
 * matching an existing set fails as a warning, with an Update caption while CanSave stays true.
 * Any other name passes with a Save caption.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AlneNex.One.SheetGen.UI.ValidationRules
{
    [ContentProperty(nameof(Properties))]
    public class CanSaveSheetSetValidationRule : ValidationRule
    {
        CanSaveValidationProperties _properties;
        public CanSaveValidationProperties Properties { get => _properties; set => _properties = value; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var valueString = (value as string)?.Trim();

            if (valueString is null || valueString.Equals(string.Empty))
            {
                Properties.CanSave = false;
                Properties.SaveButtonText = Labels.Save;
                Properties.ErrorType = ErrorType.Error;
                return new ValidationResult(false, Labels.TextBoxProfileConrols_ValidationEmpty);
            }

            // Existing names are trimmed and compared case-sensitively with the already trimmed
            // input, so " Set A" matches "Set A". SheetsSets must be assigned, because Select on a
            // null sequence throws.
            if (Properties.SheetsSets.Select(shs => shs.Name.Trim()).Contains(valueString))
            {
                Properties.SaveButtonText = Labels.Update;
                Properties.CanSave = true;
                Properties.ErrorType = ErrorType.Warning;
                return new ValidationResult(false, Labels.TextBoxProfileConrols_ValidationWarning);
            }

            Properties.SaveButtonText = Labels.Save;
            Properties.CanSave = true;
            return new ValidationResult(true, null);
        }
    }
}
