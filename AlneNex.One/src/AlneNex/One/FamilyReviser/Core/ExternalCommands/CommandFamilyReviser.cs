/*
 * The ribbon command of the family tool. Past the licence check of its base, it records the active
 * document and view for the tool's shared state, creates the external events the tabs raise (this
 * has to happen in Revit's API context), and then shows the main window modeless, owned by Revit's
 * main window. While a main window is open, a second click brings that window forward instead of
 * opening another.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.UI.Windows;
using Support;

namespace AlneNex.One.FamilyReviser.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandFamilyReviser : ExternalCommandBase
    {
        public CommandFamilyReviser()
        {
            _pluginInfo = new PluginInfo { Name = "FamilyReviser", Logger = LogHelper.Logger };
        }

        public override Result Execute()
        {
            if (_uiDoc == null) return Result.Cancelled;
            RevitContext.CurrentUiControlledApplication = _uiApp;
            RevitContext.CurrentUiDocument = _uiDoc;
            RevitContext.ActiveViewID = _uiDoc.Document.ActiveView?.Id ?? ElementId.InvalidElementId;
            ExportEventHandler.Register();
            ImportEventHandler.Register();
            EditEventHandler.Register();
            WorkSetEventHandler.Register();
            WorksetCreateHandler.Register();
            ShowMainWindow();
            return Result.Succeeded;
        }

        private void ShowMainWindow()
        {
            if (MainWindow.CurrentMainWindow != null)
            {
                MainWindow.CurrentMainWindow.Activate();
                return;
            }
            ShowForm(new MainWindow(_uiDoc));
        }
    }
}
