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
using AlneNex.One.OneParameter.Handlers;
using AlneNex.One.OneParameter.Views;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Utility.Other;
using AlneNex.One.Utility.Tracker;
using System.Linq;

namespace AlneNex.One.OneParameter.Core.Base;

[Transaction(TransactionMode.Manual)]
public class ExternalCommand
    : ExternalCommandBase
{
    public ExternalCommand()
    {
        var p = this;
        p._pluginInfo = new PluginInfo();
        p._pluginInfo.SetName(Config.Application.Name).SetCommandId(Application.CommandGuid);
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
        _uiApp.GetUiDocument().GetDocument();
        ModuleTracker.PushMethodStart(Application.CommandGuid);

        if (AppSettings.Instance == null)
        {
            var catCollector = new CategoriesCollector(_uiApp);
            // The form receives a category parameter service limited to the allowed categories and
            // to the ids of the collected model categories, and it also receives the collector
            // itself.
            new frmParameterDefinitionsMgr(
                    _uiApp.GetDocument().GetCategoryParameterService(_uiApp.GetAllowedCategories(),
                        catCollector.GetCategoryDefinitions().Select(a => a.CategoryId)),
                    catCollector).GetFormInstance();
            this.ShowForm(AppSettings.Instance);
            WindowHandler.AssignHandleWindowAndFocus(AppSettings.Instance);
        }
        else
        {
            WindowHandler.ShowForm(AppSettings.Instance);
        }

        ModuleTracker.PushMethodEnd(Application.CommandGuid);
        return Result.Succeeded;
    }

    public override void OnException()
    {
        Args.Log.MessageBox(ExMessage);
    }
}
