/*
 * Checks the bound buffer text by calling the view model's ValidateBuffer, so the box and Apply
 * use one rule.
 */
using System.Globalization;
using System.Windows.Controls;
using AlneNex.One.SectionBox.ViewModels;
using WindowCommands = AlneNex.One.Commons.UI.Windows.ShowMessage;

namespace AlneNex.One.SectionBox.UI.ValidationRules;

public class BufferLengthValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        // WPF passes a BindingExpression to rules set to run at the UpdatedValue or CommittedValue
        // step; any other value or data item fails validation.
        var viewModel = (value as System.Windows.Data.BindingExpression)?.DataItem as SectionBoxViewModel;
        if (viewModel == null)
        {
            return new ValidationResult(false, StringResources.Culture);
        }

        string errorMessage = viewModel.ValidateBuffer();

        if (errorMessage != null)
        {
            return new ValidationResult(false, errorMessage);
        }

        return new ValidationResult(true, string.Empty);
    }
}
