/*
 * Revit external command that opens the SheetLink window: when none is open it creates it, hands
 * the session to the tool, sets the window's owner and shows it; otherwise it activates the open
 * one. It is bracketed by the usage tracker's start and finish marks, both given the same version
 * value. In a family document the command's pre-run check can return Failed first. On exception
 * the open window is closed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Windows;
using Support;

namespace AlneNex.One.SheetLink
{
    /// <summary>
    /// In manual transaction mode Revit opens no transaction for this command, so any model change
    /// must start its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class CommandSheetLink : ExternalCommandBase
    {
        public CommandSheetLink()
        {
            _pluginInfo = new AlneNex.One.Commons.Models.PluginInfo
            {
                ProductName = ScheduleImportOption.csza(),
                Version = SharedInstance104.azqs()
            };

        }
        public override global::Autodesk.Revit.UI.Result Execute()
        {
            SubFeatureStartTracker.Start(SharedInstance104.azqs());
            var uiDocument = _uiApp.ActiveUIDocument;
            // The second check runs only when the first returns true, and its false result is the
            // only path that returns Failed.
            if (uiDocument.Document.IsFamilyDocument)
            {
                if (!this.CheckPreExecUpdate())
                {
                    return global::Autodesk.Revit.UI.Result.Failed;
                }
            }

            // Casting to object compares references directly and bypasses any overloaded == on the
            // returned type.
            if ((object)MainWindow.Instance == null)
            {
                new MainWindow(uiDocument, ScheduleImportOption.csza());
                SelectionCache.CatColl.Clear();
                SheetLinkContext.SetApplication(uiDocument.Application);
                this.SetOwner(MainWindow.Instance);
                MainWindow.Instance.Show();

            }
            else
            {
                MainWindow.Instance.Activate();
            }

            SubFeatureFinishTracker.Finish(SharedInstance104.azqs());
            return global::Autodesk.Revit.UI.Result.Succeeded;
        }

        public override void OnException()
        {
            MainWindow.Instance?.Close();
        }
    }
}
