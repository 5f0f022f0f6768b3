/*
 * Hands the running Revit session to the import routines of ImportCommand, which are static and
 * run later from external events.
 */
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Core.ExternalCommands;

namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class RevitDocument
    {
        internal static void UpdateActiveUIApplication(UIApplication uiApplication)
        {
            ImportCommand._uiApplication = uiApplication;
        }
    }
}
