/*
 * Base class for the settings tabs: on load it calls LanDictProvider's UpdateLanCodeOnWindow with
 * itself, and CanApplyChanges reports whether any validation error exists in its visual tree.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.Extensions;

namespace AlneNex.RoomPro.UI.Controls
{
    public class SettingsTab : UserControl
    {
        public SettingsTab()
        {
            // Subscribed in the base constructor, before any Loaded handler a derived tab's XAML
            // adds.
            Loaded += SettingTab_Loaded;
        }

        private void SettingTab_Loaded(object sender, RoutedEventArgs e)
        {
            LanDictProvider.GetInstance(DataContext).UpdateLanCodeOnWindow(this);
        }

        public bool CanApplyChanges()
        {
            return IsValid(this);
        }

        public virtual bool IsValid(DependencyObject obj)
        {
            // The dependency object is valid if it has no errors and all of
            // its children (that are dependency objects) are error-free.

            // is not valid if any dependency object in the
            // visual tree have errors.
            if (Validation.GetHasError(obj))
                return false;

            // Depth-first recursion that stops at the first child with an error; a leaf passes
            // because All on an empty sequence is true.
            return obj.GetVisualChildren().OfType<DependencyObject>().All(IsValid);
        }
    }
}
