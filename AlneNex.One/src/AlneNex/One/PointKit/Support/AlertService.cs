/*
 * Tells the user, in a Revit dialog under the add-in's name, why what they chose gives nothing
 * to work on.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace Support
{
    internal static class AlertService
    {
        internal static bool ShowNoSelectionMessage(string message)
        {
            TaskDialog.Show(AlneNexOneRibbon.TabName, message);
            return true;
        }
    }
}
