/*
 * Gathers the point cloud instances visible in the active view and, in a project document, passes
 * them to CreateNewPointCloud, then selects the returned instance through SelectionState. An
 * invalid document or an empty view shows a message and cancels. A family document or a null
 * result cancels without a message. SubFeatureStartTracker.Start runs first, and SubFeatureFinishTracker.Finish runs
 * only on success.
 */
using System.Collections.Generic;
using System.Linq;

using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Defines;
using AlneNex.One.Commons.Models;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Support;

namespace AlneNex.One.PointKit
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model change must run
    /// in a transaction started by the code it calls.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class PreciseSelect : ExternalCommandBase
    {
        public PreciseSelect()
        {
            _pluginInfo = new PluginInfo
            {
                FeatureID = FeatureIdentifiers.PointKit,
                SubFeatureID = SubFeatureIdentifiers.PointKit
            };
        }
        public override Result Execute()
        {
            UIDocument uiDoc = _uiApp.ActiveUIDocument;

            SubFeatureStartTracker.Start(SubFeatureIdentifiers.PointKit);

            Document doc = uiDoc.Document;

            // Check document
            if (!doc.IsValidObject)
            {
                bool diagRes = DialogBalloon.Show("This is not a valid document.", SharedHolder301.Caption);
                return Result.Cancelled;
            }

            //Get elements from Pointcloud
            List<Element> pointClouds = new FilteredElementCollector(doc, doc.ActiveView.Id)
                .OfClass(typeof(PointCloudInstance))
                .ToList();

            //Putting PointCloud in ActiveDocument function
            if (pointClouds.Count != 0)
            {
                //Hide Input window
                UIApplication uiApp = this._uiApp;
                UIDocument uiDocument = uiApp.ActiveUIDocument;

                PluginContext.Initialize(uiDoc, "PointKit", uiApp);

                if (!LevelComparers.IsFamilyDocument(doc))
                {
                    // Receives every collected instance, even when the view holds only one; a null
                    // return cancels before the selection is touched.
                    PointCloudInstance newPointCloud = doc.CreateNewPointCloud(uiApp, pointClouds);
                    if (newPointCloud is null)
                        return Result.Cancelled;

                    SelectionState.SelectPointCloud(doc, uiDocument.Selection, newPointCloud);
                }
                else
                {
                    return Result.Cancelled;
                }
            }
            else
            {
                bool diagRes = DialogBalloon.Show("No 'PointCloud' element was put in the plan.", SharedHolder301.Caption);
                return Result.Cancelled;
            }

            // Reached only after the new cloud is selected; every cancelled path returns before
            // this call.
            SubFeatureFinishTracker.Finish(SubFeatureIdentifiers.PointKit);

            return Result.Succeeded;
        }
    }
}
