/*
 * Opens the modal LevelwiseSelectionWindow for the point cloud instances shown in the active view.
 * Execute runs a chain of guards: a valid document, at least one point cloud in the view, the
 * HasMultiplePointCloudInstances check, and a non-empty loaded list. Each failing guard ends the
 * command as Failed. Only when all of them pass is the selection event initialized and the window
 * shown, owned by the Revit main window.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;
using AlneNex.One.PointKit.UI.Windows;
using Support;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0065:Misplaced using directive", Justification = "<Pending>")]
    [Transaction(TransactionMode.Manual)]
    public class SelectBetweenLevels : ExternalCommandBase
    {
        public SelectBetweenLevels()
        {
            this._pluginInfo = new PluginInfo()
            {
                ClassName = this.GetType().FullName
            };
            this._pluginInfo.CommandAssembly = System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!.Assembly.Location;
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp!.ActiveUIDocument;

            PluginContext.LoggerInstance.Enter();

            Document doc = uiDoc.Document;

            if (BaseCommandAssesment.IsInvalidDocument(doc))
            {
                MessageBox.Show(InfoTexts.InvalidDocumentErrorMessage, InfoTexts.InfoMessageBoxTitleText, MessageBoxButton.OK, MessageBoxImage.Warning);
                return Result.Failed;
            }

            // The view-scoped collector returns only the instances visible in the active view, not
            // every instance in the document.
            var pointClouds = new FilteredElementCollector(doc, doc.ActiveView.Id)
                    .OfClass(typeof(PointCloudInstance)).ToList();

            if (pointClouds.Count == 0)
            {
                MessageBox.Show(InfoTexts.NoPointCloudErrorMessage, InfoTexts.InfoMessageBoxTitleText, MessageBoxButton.OK, MessageBoxImage.Warning);
                return Result.Failed;
            }

            UIApplication uiapp = this._uiApp!;

            // Usage is recorded only after the document and point-cloud checks have passed.
            PluginContext.TrackUsage(uiDoc, "PointKit", uiapp);

            if (LevelComparers.HasMultiplePointCloudInstances(doc))
            {
                // This command shows no message of its own when that check returns true.
                return Result.Failed;
            }
            
            List<PointCloudInstance> instances = PointCloudInstanceLoader.Load(doc, uiapp, pointClouds);

            if (instances == null || instances.Count == 0)
            {
                MessageBox.Show(InfoTexts.NoPointCloudInstanceErrorMessage, InfoTexts.InfoMessageBoxTitleText, MessageBoxButton.OK, MessageBoxImage.Warning);
                return Result.Failed;
            }
            
            // Runs before the window is constructed, so the event is initialized by the time the
            // window exists.
            LevelwiseSelectionEvent.Initialize();

            LevelwiseSelectionWindow mainWindow = new LevelwiseSelectionWindow(instances);


            WindowInteropHelper helper = new WindowInteropHelper(mainWindow);
            // Setting the Win32 owner to Revit's main window keeps the WPF dialog above Revit and
            // tied to it while it is open.
            helper.Owner = uiDoc.Application.MainWindowHandle;

            // ShowDialog blocks until the window closes, so the exit log is written only after
            // that.
            mainWindow.ShowDialog();
            
            PluginContext.LoggerInstance.Exit();

            return Result.Succeeded;
        }
    }
}
