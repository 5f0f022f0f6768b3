/*
 * The tab's preferences as the preferences dialog reads them (written from its caller): the shared
 * set, loaded from the preferences file (or made from the defaults) on first use.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature.Utilities
{
    internal static class VisualizeHelpers
    {
        internal static Models.VisualizePreferences GetPreferences() =>
            PreferencesManager.Instance.Preferences ?? PreferencesManager.Instance.LoadPreferences();
    }
}
