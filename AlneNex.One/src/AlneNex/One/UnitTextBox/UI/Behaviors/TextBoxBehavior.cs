/*
 * Offers three attached properties that give any TextBox select-all on focus, commit on Enter, and
 * validation while typing. Each change callback subscribes static handlers when set to true and
 * removes them when set to false. The behaviours therefore keep no per-box state and can be
 * toggled at run time. Only TextBox targets are affected; other elements are ignored.
 */

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AlneNex.One.UnitTextBox.UI.Behaviors
{
    public class TextBoxBehavior
    {
        /// <summary>
        /// Select all text on focus.
        /// </summary>
        public static readonly DependencyProperty SelectAllTextOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllTextOnFocus",
                typeof(bool),
                typeof(TextBoxBehavior),
                new PropertyMetadata(false, SelectAllTextOnFocusChanged));
        
        public static bool GetSelectAllTextOnFocus(TextBox textBox)
        {
            return (bool)textBox.GetValue(SelectAllTextOnFocusProperty);
        }

        public static void SetSelectAllTextOnFocus(TextBox textBox, bool value)
        {
            textBox.SetValue(SelectAllTextOnFocusProperty, value);
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so setting true twice does not add
        /// the handlers twice. Removing a handler that was never added does nothing.
        /// </summary>
        private static void SelectAllTextOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox? textBox = d as TextBox;
            if (textBox is null) return;
            if (e.NewValue is null) return;

            if ((bool)e.NewValue)
            {
                textBox.GotFocus += SelectAllText;
                textBox.PreviewMouseDown += IgnoreMouseClick;
            }
            else
            {
                textBox.GotFocus -= SelectAllText;
                textBox.PreviewMouseDown -= IgnoreMouseClick;
            }
        }

        /// <summary>
        /// OriginalSource targets the TextBox that actually received focus.
        /// </summary>
        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is not TextBox textBox) return;
            textBox.SelectAll();
        }

        /// <summary>
        /// Lets a click through only to an editable box that already has keyboard focus. Otherwise
        /// it marks the click handled and focuses the box, whose GotFocus selects all, so the first
        /// click does not place a caret that would clear the selection.
        /// </summary>
        private static void IgnoreMouseClick(object sender, MouseButtonEventArgs e)
        {
            TextBox? textBox = sender as TextBox;
            if (textBox is null) return;

            if (textBox.IsReadOnly == false && textBox.IsKeyboardFocusWithin) return;

            e.Handled = true;
            bool focusedSet = textBox.Focus();
        }

        public static bool GetUpdateOnEnterKey(TextBox textBox)
        {
            return (bool)textBox.GetValue(UpdateOnEnterKeyProperty);
        }

        public static void SetUpdateOnEnterKey(TextBox textBox, bool value)
        {
            textBox.SetValue(UpdateOnEnterKeyProperty, value);
        }

        /// <summary>
        /// A null or false new value removes the key handler.
        /// </summary>
        private static void UpdateOnEnterKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox? textBox = d as TextBox;
            if (textBox is null) return;

            if (e.NewValue != null && (bool)e.NewValue)
            {
                textBox.KeyDown += UpdateOnEnterKeyDown;
            }
            else
            {
                textBox.KeyDown -= UpdateOnEnterKeyDown;
            }
        }

        /// <summary>
        /// Enter only pushes the text to the source. Unlike LengthTextBox, focus stays put and
        /// errors get no caret handling. A missing sender or binding makes it a no-op.
        /// </summary>
        private static void UpdateOnEnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox? textBox = sender as TextBox;
                BindingExpression? expression = textBox?.GetBindingExpression(TextBox.TextProperty);
                expression?.UpdateSource();
            }
        }

        /// <summary>
        /// Defaults to false, so no key handler is attached until the property is set.
        /// </summary>
        public static readonly DependencyProperty UpdateOnEnterKeyProperty =
            DependencyProperty.RegisterAttached("UpdateOnEnterKey",
                typeof(bool),
                typeof(TextBoxBehavior),
                new PropertyMetadata(false, UpdateOnEnterKeyChanged));

        
        
        public static bool GetValidateWithoutUpdate(TextBox textBox)
        {
            return (bool)textBox.GetValue(ValidateWithoutUpdateProperty);
        }

        public static void SetValidateWithoutUpdate(TextBox textBox, bool value)
        {
            textBox.SetValue(ValidateWithoutUpdateProperty, value);
        }

        private static void ValidateWithoutUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox? textBox = d as TextBox;
            if (textBox is null) return;

            if (e.NewValue != null && (bool)e.NewValue)
            {
                textBox.TextChanged += ValidateWithoutUpdateTextChanged;
            }
            else
            {
                textBox.TextChanged -= ValidateWithoutUpdateTextChanged;
            }
        }

        /// <summary>
        /// Runs the binding's rules on every text change without writing to the source, so
        /// Validation.Errors and the error converters update while typing. A box without a Text
        /// binding is skipped.
        /// </summary>
        private static void ValidateWithoutUpdateTextChanged(object sender, TextChangedEventArgs e)
        {
            var validation = (sender as TextBox)!.GetBindingExpression(TextBox.TextProperty)?.ValidateWithoutUpdate();
        }

        /// <summary>
        /// Defaults to false, so validation while typing stays off until the property is set to
        /// true.
        /// </summary>
        public static readonly DependencyProperty ValidateWithoutUpdateProperty =
            DependencyProperty.RegisterAttached("ValidateWithoutUpdate",
                typeof(bool),
                typeof(TextBoxBehavior),
                new PropertyMetadata(false, ValidateWithoutUpdateChanged));
    }
}
