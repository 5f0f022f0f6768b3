/*
 * Keeps the Selections Manager pane's list in step when the user activates a view (the add-in
 * class of the loader's proxy of the same name): a view of another document rebuilds the list on
 * that document, a view of the same one brings the list up to date. Running it again adds no
 * second handler.
 * Like every ribbon button, it runs only once the licence check passes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using Autodesk.Revit.UI.Events;
using AlneNex.One.OneFilter.Views.Dockable;

namespace SelectionsManager.Commands
{
    [Transaction(TransactionMode.ReadOnly)]
    public class MonitorOnViewActivatedCommand : ExternalCommandBase
    {
        public MonitorOnViewActivatedCommand()
        {
            _pluginInfo = new PluginInfo();
            _pluginInfo.SetName(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.Name)
                .SetCommandId(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.CommandGuid);
        }

        public override Result Execute()
        {
            _uiApp.ViewActivated -= OnViewActivated;
            _uiApp.ViewActivated += OnViewActivated;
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
