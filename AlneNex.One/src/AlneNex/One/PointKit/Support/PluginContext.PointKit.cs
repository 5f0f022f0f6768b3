/*
 * PointKit's start of a command on the shared plug-in state: the active UI document, the
 * plug-in's name and the application it runs in. TrackUsage also records the command's use.
 */
using Autodesk.Revit.UI;

namespace Support
{
    internal static partial class PluginContext
    {
        internal static void Initialize(UIDocument uiDocument, string pluginName, UIApplication uiApplication)
        {
            ActiveUIDocument = uiDocument;
            PluginName = pluginName;
            UiApp = uiApplication;
        }

        internal static void TrackUsage(UIDocument uiDocument, string pluginName, UIApplication uiApplication)
        {
            Initialize(uiDocument, pluginName, uiApplication);
            UsageTracker.StartCommand(pluginName);
        }
    }
}
