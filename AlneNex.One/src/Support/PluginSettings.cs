using AlneNex.One.Commons.Constants;

using Autodesk.Revit.UI;

namespace Support;
internal class PluginSettings
{
    private static string _pluginName = "OneParameter";
    internal static string PluginName
    {
        get => _pluginName;
        set => _pluginName = value;
    }

    private static RibbonPanel _ribbonPanel;
}
