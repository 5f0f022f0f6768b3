/*
 * Opens the export window for one point cloud. Execute collects the point cloud instances visible
 * in the active view. If there are none, or if DerivativeProvider.GetSelectedPointCloud returns
 * null, it shows a modeless message and returns Failed. Otherwise it prepares the shared handler
 * and application and shows ExportWindow modally for that cloud, centered on Revit's main window.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.UI.Windows;
using Support;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    public class ExportCommand : ExternalCommandBase
    {
        public ExportCommand()
        {
            _pluginInfo = new()
            {
                GUID = GUIDProvider.GetImportGuid(),
                GroupGuid = nameof(Description)
            };
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp.ActiveUIDocument;

            Description.Log();

            var doc = uiDoc.Document;
            PluginContext.Initialize(uiDoc, "PointKit", _uiApp);

            // Passing the active view's id limits the collector to elements visible in that view,
            // so clouds hidden there are not offered.
            List<Element> pointClouds = new FilteredElementCollector(doc, doc.ActiveView.Id)
                .OfClass(typeof(PointCloudInstance))
                .ToList();

            if (pointClouds.Count != 0)
            {
                UIApplication uiApp = _uiApp;
                PluginContext.Initialize(uiDoc, "PointKit", uiApp);

                // The cloud is chosen from the collected list, and null means the user selected
                // none of them.
                PointCloudInstance pointCloud = DerivativeProvider.GetSelectedPointCloud(doc, uiApp, pointClouds);
                if (pointCloud == null)
                {
                    bool result = Notifier.ShowMessageModeless(LanguageDictionary.TaskDialogMessageNoPointCloudSelected, Utilities.ActiveWindow);
                    return Result.Failed;
                }

                ImporterEvent.HandlerParameter();
                RevitDocument.UpdateActiveUIApplication(_uiApp);

                //open ExportWindow
                ExportWindow window = new(pointCloud);

                //set parent of window as mainwindow
                Utilities.SetWindowOwner(uiDoc.Application, window);
                // CenterOwner depends on the owner set just above; without it, the window would
                // not center on Revit.
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.ShowDialog();
            }
            else
            {
                bool result = Notifier.ShowMessageModeless(LanguageDictionary.TaskDialogMessageNoPointCloudInView, Utilities.ActiveWindow);
                return Result.Failed;
            }

            Description.Log(false);
            return Result.Succeeded;
        }
    }
}
