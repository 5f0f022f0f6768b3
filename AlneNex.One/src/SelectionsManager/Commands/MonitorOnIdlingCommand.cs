/*
 * Keeps the Selections Manager pane's list in step with the document whenever Revit is idle (the
 * add-in class of the loader's proxy of the same name): filters added, renamed or deleted in the
 * model show in the list. Running it again adds no second handler.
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
    public class MonitorOnIdlingCommand : ExternalCommandBase
    {
        public MonitorOnIdlingCommand()
        {
            _pluginInfo = new PluginInfo();
            _pluginInfo.SetName(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.Name)
                .SetCommandId(AlneNex.One.OneFilter.OneFilter.Core.Config.Application.CommandGuid);
        }

        public override Result Execute()
        {
            _uiApp.Idling -= OnIdling;
            _uiApp.Idling += OnIdling;
            return Result.Succeeded;
        }

        private static void OnIdling(object sender, IdlingEventArgs e)
        {
            SelectionsManagerPane.SyncWithDocument();
        }
    }
}
