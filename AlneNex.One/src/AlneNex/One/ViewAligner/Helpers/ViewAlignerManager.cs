/*
 * Keeps at most one aligner window open, so a second request activates the visible window. A new
 * window is owned by the host's main window and gets a view model over the placed views, wired to
 * a ViewAlignProvider with the document context, a progress window service and a reporting
 * service owned by this window. Its Closed handler clears the static reference.
 */
using System.Windows.Interop;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.ViewAligner.Services;
using AlneNex.One.ViewAligner.UI.Windows;
using AlneNex.One.ViewAligner.ViewModels;

namespace AlneNex.One.ViewAligner.Helpers;

public static class ViewAlignerManager
{
    private static ViewAlignerWindow? _instance;

    public static void ShowViewAligner(string pluginName, UIDocument uiDoc, ICustomLogger logger)
    {
        if (_instance != null && _instance.IsVisible)
        {
            _instance.Activate();
            return;
        }

        _instance = new ViewAlignerWindow(pluginName);
        UIApplication uiApplication = uiDoc.Application;
        GeneralFunction.Container.GetService<ActiveDocumentHandler>(false)?.SetWindow(uiApplication, _instance, uiDoc.Document);
        new WindowInteropHelper(_instance).Owner = uiApplication.MainWindowHandle;

        var context = new DocumentContext(uiApplication);
        var progressWindowService = new ProgressWindowService { MainWidow = _instance };
        var reportingService = new ReportingService(_instance, pluginName, pluginName);
        var viewAlignProvider = new ViewAlignProvider(context, progressWindowService, reportingService, logger);

        _instance.DataContext = new ViewAlignerViewModel(new DataService(context), viewAlignProvider, logger);
        _instance.Closed += (sender, args) => _instance = null;
        _instance.Show();
    }
}
