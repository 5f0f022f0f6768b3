/*
 * Registers the dockable Selections Manager pane under its Guid (the add-in class of the loader's
 * proxy of the same name). The pane's list is built from the active document's rule-based filters;
 * running the command again rebuilds the list on the active document.
 * Like every ribbon button, it runs only once the licence check passes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Views.Dockable;
using SelectionsManager.ViewModels;

namespace SelectionsManager.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class RegisterSelectionsManagerCommand : ExternalCommandBase
    {
        public RegisterSelectionsManagerCommand()
        {
            _pluginInfo = new PluginInfo();
            _pluginInfo.SetName(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.Name)
                .SetCommandId(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.CommandGuid);
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp.ActiveUIDocument;
            if (uiDoc == null) return Result.Cancelled;

            var filters = SelectionsManagerPane.Filters ?? new RuleBasedFiltersViewModel();
            filters.Initialize(uiDoc);
            SelectionsManagerPane.Filters = filters;
            SelectionsManagerPane.Document = uiDoc.Document;

            if (!DockablePane.PaneIsRegistered(SelectionsManagerPane.PaneId))
            {
                _uiApp.RegisterDockablePane(SelectionsManagerPane.PaneId, SelectionsManagerPane.Title,
                    new SelectionsManagerPage(filters));
            }
            return Result.Succeeded;
        }
    }
}
