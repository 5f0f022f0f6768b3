/*
 * Tells the user something in the host's own message dialog.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace AlneNex.One.Commons.Helpers
{
    public static class NotificationHelper
    {
        public static void Alert(string message)
        {
            TaskDialog.Show(AlneNexApplication.PluginName ?? AlneNexApplication.LocalAppDataFolderName, message);
        }
    }
}
