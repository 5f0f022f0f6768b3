/*
 * Holds a static, settable plugin name that starts as "QuickViews".
 */
namespace Support;

internal class PluginInfo2
{
    private static string pluginName = "QuickViews";
    internal static string PluginName { get => pluginName; set => pluginName = value; }
}
