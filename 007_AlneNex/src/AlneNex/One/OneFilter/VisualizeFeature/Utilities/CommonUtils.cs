/*
 * Helpers the Visualize tab's windows call (written from their callers): the user's language on a
 * window, the progress label's text, and the tool's window that owns a dialog.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;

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
    }
}
