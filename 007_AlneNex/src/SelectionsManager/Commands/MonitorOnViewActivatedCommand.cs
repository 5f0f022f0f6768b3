/*
 * Keeps the Selections Manager pane's list in step when the user activates a view (the add-in
 * class of the loader's proxy of the same name): a view of another document rebuilds the list on
 * that document, a view of the same one brings the list up to date. Running it again adds no
 * second handler.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using AlneNex.One.OneFilter.Views.Dockable;

namespace SelectionsManager.Commands
{
    [Transaction(TransactionMode.ReadOnly)]
    public class MonitorOnViewActivatedCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiApp = commandData.Application;
            uiApp.ViewActivated -= OnViewActivated;
            uiApp.ViewActivated += OnViewActivated;
            return Result.Succeeded;
        }

        private static void OnViewActivated(object sender, ViewActivatedEventArgs e)
        {
            if (SelectionsManagerPane.Filters == null || e.Document == null)
                return;
            if (!ReferenceEquals(SelectionsManagerPane.Document, e.Document))
            {
                SelectionsManagerPane.Filters.Initialize(new UIDocument(e.Document));
                SelectionsManagerPane.Document = e.Document;
                return;
            }
            SelectionsManagerPane.SyncWithDocument();
        }
    }
}
