/*
 * Shows the docked selection pane when it is hidden and hides it when it is shown, looking it up
 * by frmSelectionMgr.PaneGuid. Unlike the other commands, it runs no pre-execution check and opens
 * no transaction; it only tracks its start and end.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Views.Dockable;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Utility.Tracker;

namespace AlneNex.One.OneFilter;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class ToggleSelectionManagerPaneCommand
    : ExternalCommandBase
{
    public ToggleSelectionManagerPaneCommand()
    {
        _pluginInfo = new PluginInfo();
        _pluginInfo.SetName(OneFilter.Core.Config.Application.Name)
            .SetCommandId(OneFilter.Core.Config.Application.CommandGuid);
    }

    public override Result Execute()
    {
        ModuleTracker.PushMethodStart(OneFilter.Core.Config.Application.CommandGuid);
        var paneId = new DockablePaneId(SelectionsManagerPane.PaneGuid);
        // The lookup can only find a pane that was registered under that same GUID.
        var pane = _uiApp.GetDockablePane(paneId);

        if (pane.IsShown())
        {
            pane.Hide();
        }
        else
        {
            pane.Show();
        }

        ModuleTracker.PushMethodEnd(OneFilter.Core.Config.Application.CommandGuid);
        return Result.Succeeded;
    }
}
