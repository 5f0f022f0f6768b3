/*
 * Static holder for state shared across the add-in: plugin name, main window, active UI document
 * and application, active document handler, an extension string, and the logger. Values live for
 * the whole session and any code can replace them; LevelwiseSelectionWindow, for one, sets
 * CurrentActiveDocumentHandler when it opens.
 */
using System.Windows;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Logs;

namespace Support
{
    internal static partial class PluginContext
    {
        private static string pluginName;
        private static Window mainWindow;
        private static UIDocument activeUIDocument;
        private static ActiveDocumentHandler currentActiveDocumentHandler;
        private static UIApplication uiApp;
        private static string asciiExts;
        /// <summary>
        /// Exposed as a raw field with no property; it starts at 0.
        /// </summary>
        internal static int instanceCount;
        /// <summary>
        /// Created at type initialisation, so the window constructors can log before anything else
        /// in this class is assigned.
        /// </summary>
        private static Logger loggerInstance = new Logger("AlneNexOne", "PointKit");

        internal static string PluginName
        {
            get => pluginName;
            set => pluginName = value;
        }

        internal static Window MainWindow
        {
            get => mainWindow;
            set => mainWindow = value;
        }

        internal static UIDocument ActiveUIDocument
        {
            get => activeUIDocument;
            set => activeUIDocument = value;
        }

        internal static ActiveDocumentHandler CurrentActiveDocumentHandler
        {
            get => currentActiveDocumentHandler;
            set => currentActiveDocumentHandler = value;
        }

        internal static UIApplication UiApp
        {
            get => uiApp;
            set => uiApp = value;
        }

        internal static string AsciiExts
        {
            get => asciiExts;
            set => asciiExts = value;
        }

        internal static Logger LoggerInstance
        {
            get => loggerInstance;
            set => loggerInstance = value;
        }
    }
}
