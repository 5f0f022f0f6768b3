/*
 * Opens the reordering main window as a single modeless instance. The first run sets up window
 * handling, creates the window, registers it with RevitController and shows it. Later runs only
 * activate the registered window. Start and end are logged through the shared ReOrderingManager
 * logger.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.MainFeatures.UI.Windows;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit;

namespace AlneNex.One.ReOrdering;

[Transaction(TransactionMode.Manual)]
public class Command : ExternalCommandBase
{
    #region Constructors and Destructors

    public Command()
    {
        _pluginInfo = new PluginInfo()
        {
            Name = Groups.GroupName,
            Logger = ReOrderingManager.Logger,
        };
    }

    #endregion Constructors and Destructors

    #region IExternalCommand

    public override Result Execute()
    {
        var uiDocument = _uiApp.ActiveUIDocument;
        ReOrderingManager.Logger.Enter();
        if (RevitController.Instance.UIDocumentMainView == null)
        {
            ReOrderingManager.SetWindow(_uiApp);
            var mainWindow = MainWindow.Create(uiDocument, uiDocument.Document);
            // Registering the window before Show is what makes the check above send later runs to
            // Activate.
            RevitController.Instance.SetMainView(mainWindow);
            SetOwner(mainWindow);
            mainWindow.Show();
        }
        else
        {
            RevitController.Instance.UIDocumentMainView.Activate();
        }

        ReOrderingManager.Logger.Exit();

        return Result.Succeeded;
    }

    #endregion IExternalCommand
}
