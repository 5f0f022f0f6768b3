/*
 * Message boxes of the family tool, owned by its modeless main window while one is open, so they
 * stay in front of it.
 */
using System.Windows;
using AlneNex.One.FamilyReviser.UI.Windows;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    internal static class FamilyReviserModeless
    {
        public static MessageBoxResult MessageBoxShow(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
            => MainWindow.CurrentMainWindow != null
                ? MessageBox.Show(MainWindow.CurrentMainWindow, text, caption, button, icon)
                : MessageBox.Show(text, caption, button, icon);
    }
}
