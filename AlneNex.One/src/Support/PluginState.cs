/*
 * Process-wide static holder for the Revit UIApplication and the plugin name, assigned by other
 * code and read anywhere in the plugin.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Support
{
    internal static class PluginState
    {
        private static UIApplication _uiApp;
        private static string _pluginName = "";

        internal static string PluginName
        {
            get => _pluginName;
            set => _pluginName = value;
        }


        internal static UIApplication UIApp
        {
            get => _uiApp;
            set => _uiApp = value;
        }

        /// <summary>
        /// Both shortcuts go through UIApp on every access, so UIApp must be set first, and they
        /// follow whichever document is active at that moment.
        /// </summary>
        internal static UIDocument activeUiDocument => UIApp.ActiveUIDocument;
        internal static Autodesk.Revit.DB.Document activeDocument => UIApp.ActiveUIDocument.Document;
    }
}
