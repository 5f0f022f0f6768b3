/*
 * A WPF validation rule whose settings object, CanSaveValidationProperties, can be written as its
 * direct XAML child because the ContentProperty attribute maps content to Properties.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AlneNex.One.ReOrdering.UI.ValidationRules
{
    [ContentProperty("Properties")]
    public class CanSaveRuleValidationRule : ValidationRule
    {
        private CanSaveValidationProperties _properties;

        public CanSaveRuleValidationRule()
        {
        }

        public CanSaveValidationProperties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
    }
}
