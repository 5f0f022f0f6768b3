/*
 * Ribbon command (the add-in class of the loader's proxy of the same name) that opens the view
 * aligner window over the active document, using one logger shared by all instances.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.Models;
using AlneNex.One.ViewAligner.Helpers;

namespace AlneNex.One.ViewAligner.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class ViewAlignerExternalCommand : ExternalCommandBase
{
    public const string PluginName = "ViewAligner";

    private static readonly ICustomLogger _logger = new Logger("AlneNexOne", PluginName);

    public ViewAlignerExternalCommand()
    {
        _pluginInfo = new PluginInfo()
        {
            Name = PluginName,
            Logger = _logger,
        };
    }

    public override Result Execute()
    {
        if (!CanExecute()) return Result.Failed;

        ViewAlignerManager.ShowViewAligner(_pluginInfo.GetPluginName(), _uiDoc, _pluginInfo.GetLogger());

        return Result.Succeeded;
    }
}
