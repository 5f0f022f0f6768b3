/*
 * The session the tool's window works in: the command hands it the host application when it opens
 * the window, and the view models read the application and its active document from here.
 * ExceptionLogger writes the method entries, exits and exceptions of the view models to the
 * add-in's shared log.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.SheetLink
{
    public static class SheetLinkContext
    {
        private static UIApplication _application;

        public static void SetApplication(UIApplication application) => _application = application;

        public static UIApplication GetApplication() => _application;

        public static UIDocument GetActiveDocument() => _application?.ActiveUIDocument;

        /// <summary>The tool as the add-in's services (Drive, logs) know it.</summary>
        public static Commons.Models.PluginInfo PluginInfo { get; set; } = new Commons.Models.PluginInfo { Name = "SheetLink" };
    }

    public static class ExceptionLogger
    {
        private static ICustomLogger Log => GeneralFunction.GetService<ICustomLogger>();

        public static void LogMethodEntry(UIApplication application, [CallerFilePath] string file = "", [CallerMemberName] string member = "") =>
            Log?.Enter(file, member);

        public static void LogMethodExit(UIApplication application, [CallerFilePath] string file = "", [CallerMemberName] string member = "") =>
            Log?.Exit(file, member);

        public static void LogInfo(UIApplication application, string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "") =>
            Log?.Info(message, file, member);

        public static void LogException(UIApplication application, Exception exception, [CallerFilePath] string file = "", [CallerMemberName] string member = "") =>
            Log?.LogError(exception, file, member);
    }
}
