/*
 * Attached property that, when set true on a TextBox, blocks typed or pasted text containing any
 * character from InvalidViewNameChars. Each change of the value re-wires the typing and paste
 * handlers; other element types are ignored, and the default of false attaches nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlneNex.RoomPro.UI.Behaviors
{
    /// <summary>
    /// Behavior to block invalid view name characters in TextBox controls.
    /// Prevents: ? | \ : { } [ ] ; < > ` ~
    /// </summary>
    public static partial class ViewNameTextBoxBehavior
    {
        private static readonly char[] InvalidViewNameChars = { '?', '|', '\\', ':', '{', '}', '[', ']', ';', '<', '>', '`', '~' };

        /// <summary>
        /// Attached property to enable/disable view name validation blocking.
        /// </summary>
        public static readonly DependencyProperty BlockInvalidViewNameCharsProperty =
            DependencyProperty.RegisterAttached(
                "BlockInvalidViewNameChars",
                typeof(bool),
                typeof(ViewNameTextBoxBehavior),
                new PropertyMetadata(false, OnBlockInvalidViewNameCharsChanged));

        public static bool GetBlockInvalidViewNameChars(DependencyObject obj)
        {
            return (bool)obj.GetValue(BlockInvalidViewNameCharsProperty);
        }

        public static void SetBlockInvalidViewNameChars(DependencyObject obj, bool value)
        {
            obj.SetValue(BlockInvalidViewNameCharsProperty, value);
        }

        private static void OnBlockInvalidViewNameCharsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Non-TextBox targets keep the property value but get no handlers.
            if (d is not TextBox textBox)
                return;

            // Always remove first to prevent duplicate subscriptions
            textBox.PreviewTextInput -= OnPreviewTextInput;
            // Removing first keeps setting true twice from subscribing twice, and lets false leave
            // no handlers behind.
            DataObject.RemovePastingHandler(textBox, OnPasting);

            if ((bool)e.NewValue)
            {
                // Attach handlers to block invalid characters
                textBox.PreviewTextInput += OnPreviewTextInput;
                DataObject.AddPastingHandler(textBox, OnPasting);
            }
        }

        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the whole input, so typing ':' inserts nothing; text
            // without blocked characters goes through.
            e.Handled = ContainsInvalidViewNameChar(e.Text);
        }

        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Paste data with no text format is let through unchecked.
            if (!e.DataObject.GetDataPresent(DataFormats.Text))
                return;

            var pastedText = e.DataObject.GetData(DataFormats.Text) as string;
            if (ContainsInvalidViewNameChar(pastedText))
            {
                // Cancels the whole paste rather than stripping characters: pasting "A:B" inserts
                // nothing.
                e.CancelCommand();
            }
        }

        private static bool ContainsInvalidViewNameChar(string text) =>
            !string.IsNullOrEmpty(text) && text.IndexOfAny(InvalidViewNameChars) >= 0;
    }
}
