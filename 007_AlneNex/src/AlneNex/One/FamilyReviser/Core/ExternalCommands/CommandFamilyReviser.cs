/*
 * The ribbon command of the family tool. It records the active document and view for the tool's
 * shared state, creates the external events the tabs raise (this has to happen in Revit's API
 * context), and then shows the main window modeless, owned by Revit's main window. While a main
 * window is open, a second click brings that window forward instead of opening another.
 */
using System;
using System.Windows.Interop;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.UI.Windows;
using Support;

namespace AlneNex.One.FamilyReviser.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandFamilyReviser : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            if (uiDoc == null) return Result.Cancelled;
            RevitContext.CurrentUiControlledApplication = uiApp;
            RevitContext.CurrentUiDocument = uiDoc;
            RevitContext.ActiveViewID = uiDoc.Document.ActiveView?.Id ?? ElementId.InvalidElementId;
            ExportEventHandler.Register();
            ImportEventHandler.Register();
            EditEventHandler.Register();
            WorkSetEventHandler.Register();
            WorksetCreateHandler.Register();
            try
            {
                ShowMainWindow(uiApp, uiDoc);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }

        private static void ShowMainWindow(UIApplication uiApp, UIDocument uiDoc)
        {
            if (MainWindow.CurrentMainWindow != null)
            {
                MainWindow.CurrentMainWindow.Activate();
                return;
            }
            var window = new MainWindow(uiDoc);
            new WindowInteropHelper(window).Owner = uiApp.MainWindowHandle;
            window.Show();
        }
    }
}
