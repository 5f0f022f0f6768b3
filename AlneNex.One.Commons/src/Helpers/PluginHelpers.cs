/*
 * The plugin's name as a window carries it, and the add-in's versions, for error reports.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.Helpers
{
    public static class PluginHelpers
    {
        public static void SetPluginName(AlneNexWindow window, string pluginName) => window.PluginName = pluginName;

        public static string PluginName(AlneNexWindow window) => window.PluginName;

        public static string PluginVersion() => AlneNexApplication.GetVersion();

        public static string VersionNumber() => AlneNexApplication.Version;
    }
}
