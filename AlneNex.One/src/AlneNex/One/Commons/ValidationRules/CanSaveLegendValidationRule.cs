/*
 * Exposes a CanSaveLegendValidationProperties object as the rule's settings holder. Because of the
 * ContentProperty attribute, an object written as the rule's child element in XAML is assigned to
 * Properties.
 */
using System.Windows.Markup;

namespace AlneNex.One.Commons.ValidationRules
{
    [ContentProperty("Properties")]
    public partial class CanSaveLegendValidationRule : System.Windows.Controls.ValidationRule
    {
        #region fields

        /// <summary>
        /// Null until it is set through XAML content or the Properties setter.
        /// </summary>
        private CanSaveLegendValidationProperties _properties;

        #endregion

        #region constractor

        /// <summary>
        /// constractor
        /// </summary>
        public CanSaveLegendValidationRule() { }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public CanSaveLegendValidationProperties Properties
        {
            get
            {
                return _properties;
            }
            set
            {
                _properties = value;
            }
        }
        #endregion
    }
}
