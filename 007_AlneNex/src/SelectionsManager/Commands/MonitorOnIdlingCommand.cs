/*
 * Keeps the Selections Manager pane's list in step with the document whenever Revit is idle (the
 * add-in class of the loader's proxy of the same name): filters added, renamed or deleted in the
 * model show in the list. Running it again adds no second handler.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using AlneNex.One.OneFilter.Views.Dockable;

namespace SelectionsManager.Commands
{
    [Transaction(TransactionMode.ReadOnly)]
    public class MonitorOnIdlingCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiApp = commandData.Application;
            uiApp.Idling -= OnIdling;
            uiApp.Idling += OnIdling;
            return Result.Succeeded;
        }

        private static void OnIdling(object sender, IdlingEventArgs e)
        {
            SelectionsManagerPane.SyncWithDocument();
        }
    }
}
