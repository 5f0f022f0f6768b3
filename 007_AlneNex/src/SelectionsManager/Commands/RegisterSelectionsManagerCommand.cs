/*
 * Registers the dockable Selections Manager pane under its Guid (the add-in class of the loader's
 * proxy of the same name). The pane's list is built from the active document's rule-based filters;
 * running the command again rebuilds the list on the active document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.Views.Dockable;
using SelectionsManager.ViewModels;

namespace SelectionsManager.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class RegisterSelectionsManagerCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiApp = commandData.Application;
            var uiDoc = uiApp.ActiveUIDocument;
            if (uiDoc == null)
            {
                message = "No document is open.";
                return Result.Cancelled;
            }

            var filters = SelectionsManagerPane.Filters ?? new RuleBasedFiltersViewModel();
            filters.Initialize(uiDoc);
            SelectionsManagerPane.Filters = filters;
            SelectionsManagerPane.Document = uiDoc.Document;

            if (!DockablePane.PaneIsRegistered(SelectionsManagerPane.PaneId))
            {
                uiApp.RegisterDockablePane(SelectionsManagerPane.PaneId, SelectionsManagerPane.Title,
                    new SelectionsManagerPage(filters));
            }
            return Result.Succeeded;
        }
    }
}
