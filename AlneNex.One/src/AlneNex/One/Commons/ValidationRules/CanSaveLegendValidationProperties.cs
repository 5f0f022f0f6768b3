/*
 * Holds the bindable settings for the legend-save rule: an error type, the existing legend names,
 * the selected items, and a button's content and enabled state. Deriving from DependencyObject
 * lets each value be a binding target declared inline in XAML under the rule. The first three
 * properties bind two-way by default, so edits flow back to their sources. The two button
 * properties bind one-way by default and run change callbacks. Each CLR property only wraps
 * GetValue and SetValue on its registered field.
 */
using AlneNex.Commons.Profiles.UI.ValidationRules;
using System.Collections.Generic;
using System.Windows;

namespace AlneNex.One.Commons.ValidationRules
{
    public class CanSaveLegendValidationProperties : DependencyObject
    {
        #region Dependency Propertie

        /// <summary>
        /// Defaults to ErrorType.Error when nothing is set or bound.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty = DependencyProperty.Register
            (
                "ErrorType",
                typeof(ErrorType),
                typeof(CanSaveLegendValidationProperties),
                new FrameworkPropertyMetadata(ErrorType.Error, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        /// <summary>
        /// Default is null, so LegendsNames returns null until a list is assigned. As with any
        /// dependency property, adding or removing items in the same list raises no change
        /// notification; only assigning a new instance does.
        /// </summary>
        public static readonly DependencyProperty LegendsNamesProperty = DependencyProperty.Register
            (
                "LegendsNames",
                typeof(List<string>),
                typeof(CanSaveLegendValidationProperties),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        /// <summary>
        /// Keys are strings and values are untyped objects; the default is null.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register
            (
                "SelectedItems",
                typeof(Dictionary<string, object>),
                typeof(CanSaveLegendValidationProperties),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        /// <summary>
        /// Default is an empty string; any change runs CallBackOnChanged.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty = DependencyProperty.Register
            (
                "ButtonContent",
                typeof(string),
                typeof(CanSaveLegendValidationProperties),
                new PropertyMetadata(string.Empty, CallBackOnChanged)
            );

        /// <summary>
        /// Default is false; any change runs IsEnabledCallBackOnChanged.
        /// </summary>
        public static readonly DependencyProperty ButtonIsEnabledProperty = DependencyProperty.Register
            (
                "ButtonIsEnabled",
                typeof(bool),
                typeof(CanSaveLegendValidationProperties),
                new PropertyMetadata(false, IsEnabledCallBackOnChanged)
            );

        #endregion

        #region constractor

        /// <summary>
        /// Constractor
        /// </summary>
        public CanSaveLegendValidationProperties() { }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the error type.
        /// </summary>
        public ErrorType ErrorType
        {
            get
            {
                return (ErrorType)GetValue(ErrorTypeProperty);
            }
            set
            {
                SetValue(ErrorTypeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the legends names.
        /// </summary>
        /// <value>
        /// The legends names.
        /// </value>
        public List<string> LegendsNames
        {
            get
            {
                // The registration limits stored values to List<string>, so this cast only ever
                // sees a list or null.
                return (List<string>)GetValue(LegendsNamesProperty);
            }
            set
            {
                SetValue(LegendsNamesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected items.
        /// </summary>
        /// <value>
        /// The selected items.
        /// </value>
        public Dictionary<string, object> SelectedItems
        {
            get
            {
                return (Dictionary<string, object>)GetValue(SelectedItemsProperty);
            }
            set
            {
                SetValue(SelectedItemsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the content of the button.
        /// </summary>
        /// <value>
        /// The content of the button.
        /// </value>
        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        /// <summary>
        /// Callbacks on changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void CallBackOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the changed object is a ComboBox: it then re-reads the source of that
            // element's ButtonContent binding into the target. For any other object, both
            // null-conditional calls leave it untouched.
            var uiElement = d as System.Windows.Controls.ComboBox;
            var binding = uiElement?.GetBindingExpression(ButtonContentProperty);
            binding?.UpdateTarget();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [button is enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [button is enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ButtonIsEnabled
        {
            // Unboxes the stored bool; the registered false default means there is always a value
            // to unbox.
            get { return (bool)GetValue(ButtonIsEnabledProperty); }
            set { SetValue(ButtonIsEnabledProperty, value); }
        }

        /// <summary>
        /// Callbacks on button is enabled changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void IsEnabledCallBackOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same pattern as CallBackOnChanged, applied to the ButtonIsEnabled binding.
            var uiElement = d as System.Windows.Controls.ComboBox;
            var binding = uiElement?.GetBindingExpression(ButtonIsEnabledProperty);
            binding?.UpdateTarget();
        }
        #endregion
    }
}
