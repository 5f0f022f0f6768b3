/*
 * Opens the parameter-definitions window for the active document, building it on the first run and
 * showing the existing instance again on later runs. The constructor stamps the command with the
 * application name and command GUID. Execute wraps the window work in a pre-execution check,
 * command setup and start/end tracking. OnException shows the captured exception message in a
 * message box.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneParameter.Collectors;
using AlneNex.One.OneParameter.Core.Config;
using AlneNex.One.OneParameter.Stores;
using AlneNex.One.OneParameter.UI;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Utility.Other;
using AlneNex.One.Utility.Tracker;
using Support;
using System.Linq;

namespace AlneNex.One.OneParameter.Core.Base;

[Transaction(TransactionMode.Manual)]
public class ExternalCommand
    : ExternalCommandBase
{
    public ExternalCommand()
    {
        _pluginInfo = new PluginInfo();
        _pluginInfo.SetName(Config.Application.Name).SetCommandId(Config.Application.CommandGuid);
    }

    public override Result Execute()
    {
        // Returning here skips setup and records no tracked start, so the start and end entries
        // stay paired.
        if (!CheckPreExecUpdate())
        {
            return Result.Failed;
        }
        CommandSetup();
        PluginContext2.CurrentUIDocument = _uiApp.ActiveUIDocument;
        ModuleTracker.PushMethodStart(Config.Application.CommandGuid);

        if (OneParameterUI.CurrentOneParameterWindow == null)
        {
            var catCollector = new CategoriesCollector(_uiApp);
            // The window receives a parameter store limited to the ids of the collected model
            // categories, and it also receives the collector itself.
            new OneParameterUI(
                    new ParameterStore(new ElementsCollector(_uiApp), new ParametersCollector(_uiApp),
                        catCollector.GetCategoryDefinitions().Select(a => a.Id)),
                    catCollector);
            this.ShowForm(OneParameterUI.CurrentOneParameterWindow);
            WindowHandler.AssignHandleWindowAndFocus(OneParameterUI.CurrentOneParameterWindow);
        }
        else
        {
            WindowHandler.ShowForm(OneParameterUI.CurrentOneParameterWindow);
        }

        ModuleTracker.PushMethodEnd(Config.Application.CommandGuid);
        return Result.Succeeded;
    }

    public override void OnException()
    {
        Args.Log.MessageBox(ExMessage);
    }
}
