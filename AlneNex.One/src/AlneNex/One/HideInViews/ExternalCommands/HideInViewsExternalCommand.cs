/*
 * Ribbon command of the hide-in-views tool. It reads the current selection of the active document
 * and opens the main window on a view model wired to the data service, the reporting service
 * (owned by the window, the workbook named after the document) and the provider that runs the
 * requests through the shared external event with a progress window. While the window is open, a
 * second run only brings it to the front.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.HideInViews.Services;
using AlneNex.One.HideInViews.UI.ViewModels;
using AlneNex.One.HideInViews.UI.Windows;

namespace AlneNex.One.HideInViews.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class HideInViewsExternalCommand : ExternalCommandBase
{
    /// <summary>
    /// The name the tool registers, logs and names its transactions under.
    /// </summary>
    public const string PluginName = "HideInViews";

    private static readonly ICustomLogger _logger = new Logger("AlneNexOne", PluginName);

    public HideInViewsExternalCommand()
    {
        _pluginInfo = new PluginInfo
        {
            Name = PluginName,
            Logger = _logger,
        };
    }

    public override Result Execute()
    {
        if (MainWindow.CurrentWindow != null)
        {
            MainWindow.CurrentWindow.Activate();
            return Result.Succeeded;
        }

        var dataService = new DataService(new DocumentContext(_uiApp));
        var window = new MainWindow();
        var reportingService = new ReportingService(window, PluginName, _uiDoc.Document.Title);
        var provider = new HideInViewsProvider(new ProgressWindowService { MainWidow = window }, reportingService, _logger);
        window.DataContext = new MainViewModel(dataService, provider, reportingService, dataService.GetSelectedElements());
        ShowForm(window);
        return Result.Succeeded;
    }
}
