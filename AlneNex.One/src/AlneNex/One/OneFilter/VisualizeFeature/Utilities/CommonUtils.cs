/*
 * Helpers the Visualize tab's windows call (written from their callers): the user's language on a
 * window, the progress label's text, the tool's window that owns a dialog, the accent colour
 * (kept in the application's resources as AccentColor and AccentBrush), and whether the mouse's
 * left button is down.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace AlneNex.One.OneFilter.VisualizeFeature
{
    internal static class CommonUtils
    {
        /// <summary>
        /// Gives the element the language of the current UI culture, so numbers and lengths follow
        /// the user's language.
        /// </summary>
        internal static void ApplyRevitLangIfExist(FrameworkElement element)
        {
            element.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        }

        internal static string Lan => nameof(Lan);

        /// <summary>
        /// The tool's window that owns the dialog.
        /// </summary>
        internal static Window GetMainWindow(Window window) => window.Owner;

        /// <summary>
        /// Whether the left mouse button is down (a context menu opened by a click then stays shut).
        /// </summary>
        internal static bool HasMouseClicked(this Window window) => System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed;

        internal static void ApplyAccent(Color color)
        {
            if (System.Windows.Application.Current == null)
                return;
            System.Windows.Application.Current.Resources["AccentColor"] = color;
            System.Windows.Application.Current.Resources["AccentBrush"] = new SolidColorBrush(color);
        }
    }
}
