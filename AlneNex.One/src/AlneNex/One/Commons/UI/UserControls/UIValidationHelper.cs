/*
 * Helpers that check WPF binding validation state without pushing values to the source.
 */
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.Commons.UI.UserControls
{
    public static class UIValidationHelper
    {
        /// <summary>
        /// https://stackoverflow.com/questions/3500854/is-there-a-correct-method-to-programmatically-validate-a-wpf-textboxs-input0
        /// </summary>
        public static bool ValidateWithoutUpdate(FrameworkElement fe, DependencyProperty dp, bool convert = false)
        {
            // GetBindingExpression returns null when the property is not bound, which counts as
            // valid.
            BindingExpression be = BindingOperations.GetBindingExpression(fe, dp);
            return be?.ValidateWithoutUpdate() ?? true;
        }

        public static bool HasCriticalErrors(BindingExpression be)
        {
            // A null expression, as for an unbound element, counts as having no errors.
            if (be != null)
            {
                return be.HasError;
            }

            return false;
        }
    }
}
