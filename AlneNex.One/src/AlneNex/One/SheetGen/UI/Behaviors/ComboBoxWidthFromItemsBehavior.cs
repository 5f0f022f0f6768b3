/*
 * Attached boolean property that forces an immediate layout pass on a ComboBox when it is set to
 * true, so the box's size is recomputed from its current content. Setting it to false, or setting
 * it on any element that is not a ComboBox, does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.Behaviors
{
    public static class ComboBoxWidthFromItemsBehavior
    {
        public static readonly DependencyProperty ComboBoxWidthFromItemsProperty =
            DependencyProperty.RegisterAttached(
                "ComboBoxWidthFromItems",
                typeof(bool),
                typeof(ComboBoxWidthFromItemsBehavior),
                new FrameworkPropertyMetadata(false, OnComboBoxWidthChanged));

        public static bool GetComboBoxWidthFromItems(DependencyObject obj) =>
            (bool)obj.GetValue(ComboBoxWidthFromItemsProperty);

        public static void SetComboBoxWidthFromItems(DependencyObject obj, bool value) =>
            obj.SetValue(ComboBoxWidthFromItemsProperty, value);

        private static void OnComboBoxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ComboBox comboBox && (bool)e.NewValue)
            {
                comboBox.UpdateLayout();
            }
        }
    }

}
