/*
 * Ribbon command that opens the section box window with no preset elements or owner window, using
 * one logger shared by all instances.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.Models;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using Document = Autodesk.Revit.DB.Document;

namespace AlneNex.One.SectionBox.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class SectionBoxExternalCommand : ExternalCommandBase
{
    private static readonly ICustomLogger _logger = new Logger("AlneNexOne", Groups.GroupName);

    public SectionBoxExternalCommand()
    {
        _pluginInfo = new PluginInfo()
        {
            Name = Groups.GroupName,
            Logger = _logger,
        };
    }

    #region Overrides

    public override Result Execute()
    {
        // CanExecute comes from the base class; when it fails, no window opens and Failed is
        // returned.
        if (!CanExecute()) return Result.Failed;

        // SplitButton mode sends the manager down the branch that parents the window to the host
        // main window, so the null window argument is never read.
        SectionBoxManager.ShowSectionBox(_pluginInfo.GetPluginName(), _uiDoc, SectionBoxPluginOpened.SplitButton, _pluginInfo.GetLogger(),
            null, null);

        return Result.Succeeded;
    }

    #endregion Overrides
}
