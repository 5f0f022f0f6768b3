/*
 * Window-side helpers of PointKit's import and export windows: a message box, owned by the given
 * window when there is one, for a text or for one of the AlneNexOneMessageIds, and the switch of a
 * tool window back to its Modeling tab.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.PointKit.Core.Helpers;

namespace AlneNex.One.PointKit
{
    internal enum AlneNexOneMessageIds
    {
        COMING_SOON,
        OPEN_POINT_CLOUD_FAMILIES,
        OPEN_POINT_CLOUD_FAMILY_TEXT_ONLY
    }

    internal static class WpfUltility
    {
        internal static bool ShowMessage(string message, Window owner = null)
        {
            if (owner != null)
            {
                MessageBox.Show(owner, message, Constants.FamilyName_PointKit);
            }
            else
            {
                MessageBox.Show(message, Constants.FamilyName_PointKit);
            }
            return true;
        }

        /// <summary>
        /// The text is the language file's "PK-" entry of the id; without one it is the id's words,
        /// COMING_SOON giving "Coming soon".
        /// </summary>
        internal static bool ShowMessage(AlneNexOneMessageIds messageId, Window owner = null)
        {
            var words = messageId.ToString().Replace('_', ' ').ToLowerInvariant();
            return ShowMessage(LangCore.GetLangstr("PK-" + messageId, char.ToUpperInvariant(words[0]) + words.Substring(1)), owner);
        }

        /// <summary>
        /// Selects the tab headed "Modeling" of the window's tab controls; false when it has none.
        /// </summary>
        internal static bool SwitchTabToModeling(Window window)
        {
            var modelingTab = LogicalChildren(window).OfType<TabItem>().FirstOrDefault(t => t.Header?.ToString() == "Modeling");
            if (modelingTab == null) return false;

            modelingTab.IsSelected = true;
            return true;
        }

        private static System.Collections.Generic.IEnumerable<object> LogicalChildren(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                yield return child;
                if (child is DependencyObject dependencyObject)
                {
                    foreach (var descendant in LogicalChildren(dependencyObject))
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }
}
