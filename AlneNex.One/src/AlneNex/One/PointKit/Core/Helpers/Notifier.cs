/*
 * Messages of PointKit's commands: ShowMessage in a Revit dialog that waits for the user;
 * ShowMessageModeless in a small window, owned by the given window when there is one, that lets
 * the user go on working while it is open.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.UI;

namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class Notifier
    {
        internal static bool ShowMessage(string message)
        {
            TaskDialog.Show(Constants.FamilyName_PointKit, message);
            return true;
        }

        internal static bool ShowMessageModeless(string message, OwnedWindow owner)
        {
            var window = new Window
            {
                Title = Constants.FamilyName_PointKit,
                Content = new TextBlock { Text = message, Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap, MaxWidth = 360 },
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Owner = owner?.Window,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            window.Show();
            return true;
        }
    }
}
