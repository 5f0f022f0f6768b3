/*
 * The ribbon command of the parameter tool. Past the licence check of its base, it takes the active document for the tool's session
 * (the lists every parameter row picks from), records whether it is a family, makes the external
 * events the windows raise (this has to happen in Revit's API context), and then shows the window:
 * the family window in a family document, else the model window, modeless and owned by Revit's
 * main window. While a model window is open, a second click brings it forward instead of opening
 * another.
 */
using System.Runtime.CompilerServices;
using System.Windows.Interop;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.UI.Windows;
using Support;

namespace AlneNex.One.ParaManager.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandParaManager : ExternalCommandBase
    {
        public CommandParaManager()
        {
            _pluginInfo = new PluginInfo { Name = "ParaManager", Logger = SessionState.LoggerInstance };
        }

        public override Result Execute()
        {
            UIApplication uiApp = _uiApp;
            UIDocument uiDoc = _uiDoc;
            if (uiDoc == null) return Result.Cancelled;
            if (!Globals.ModelWindowIsClosed && ActivateModelWindow())
            {
                return Result.Succeeded;
            }
            GlobalProperties.IsFamilyDocument = uiDoc.Document.IsFamilyDocument;
            _ = new SessionState(uiDoc);
            _ = CreateParameterEventHandler.Instance;
            _ = TransformParameterHandler.Instance;
            _ = ExternalParameterHandler.ExternalEvent;
            ShowWindow(uiApp, uiDoc);
            return Result.Succeeded;
        }

        /// <summary>Brings the open model window forward; false when there is none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ActivateModelWindow()
        {
            if (Globals.ModelWindow == null) return false;
            Globals.ModelWindow.Activate();
            return true;
        }

        /// <summary>The windows are WPF: kept apart so the command's setup runs where WPF is not at hand.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowWindow(UIApplication uiApp, UIDocument uiDoc)
        {
            System.Windows.Window window = uiDoc.Document.IsFamilyDocument
                ? new FamilyWindow(uiDoc.Document)
                : new ModelWindow(uiDoc);
            new WindowInteropHelper(window).Owner = uiApp.MainWindowHandle;
            window.Show();
        }
    }
}
