/*
 * Handles an error a PointKit step caught: it goes into the PointKit log and, when asked, is
 * shown to the user under the tool's name.
 */
using System;
using Autodesk.Revit.UI;
using Support;

namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class ExceptionHandler
    {
        internal static void Handle(string toolName, Exception exception, bool showMessage)
        {
            PluginContext.LoggerInstance.LogError(exception);
            if (showMessage)
            {
                TaskDialog.Show(toolName, exception.Message);
            }
        }
    }
}
