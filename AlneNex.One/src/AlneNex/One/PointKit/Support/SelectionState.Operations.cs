/*
 * The selection steps on the lists of SelectionState.cs. A step (a SelectionInfo) carries clip
 * planes; applying it makes them the selection filter of its point cloud, so the points on the
 * inner side of every plane are the selected ones. ExecuteScene applies a new step: it is saved,
 * recorded among all operations and the redo list is emptied. Undo moves the last selection's
 * steps (as many as the clouds it cut) to the redo list and gives each cloud the filter of that
 * cloud's step before (none if there is none); Redo applies the last undone selection's steps
 * again; Reset clears the filter of every cloud a step touched and forgets all steps.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.PointKit.Models;

namespace Support
{
    internal static partial class SelectionState
    {
        /// <summary>
        /// The points a selection filter reads back at most, and the spacing asked for.
        /// </summary>
        private const int MaxSelectedPoints = 1000000;
        private const double PointSpacing = 0.01;

        /// <summary>
        /// Makes the cloud the current one, the one the next steps work on.
        /// </summary>
        internal static void SelectPointCloudOnly(PointCloudInstance pointCloud)
        {
            PointCloudInstance = pointCloud;
        }

        /// <summary>
        /// Selects the cloud in Revit and makes it the current one.
        /// </summary>
        internal static void SelectPointCloud(Document doc, Selection selection, PointCloudInstance pointCloud)
        {
            selection.SetElementIds(new List<ElementId> { pointCloud.Id });
            PointCloudInstance = pointCloud;
        }

        /// <summary>
        /// Applies a new step to its cloud and returns the points it selects.
        /// </summary>
        internal static PointCollection ExecuteScene(SelectionInfo selectionInfo, Document doc)
        {
            var pointCloud = selectionInfo.PointCloud;
            selectionInfo.PointCloudTransform = pointCloud.GetTransform();
            var filter = Apply(doc, pointCloud, selectionInfo);

            SavedSelections.Add(selectionInfo);
            AllSelectionsOperations.Add(selectionInfo);
            RedoSelections.Clear();
            PointCloudInstance = pointCloud;

            return pointCloud.GetPoints(filter, PointSpacing, MaxSelectedPoints);
        }

        internal static void Undo(Document doc)
        {
            if (SavedSelections.Count == 0) return;

            // One selection over several clouds saved a step per cloud, each with the count of
            // clouds it cut (SelectedPointClouds), so that many steps go back together.
            var steps = SavedSelections[SavedSelections.Count - 1].SelectedPointClouds;
            for (var i = 0; i < steps && SavedSelections.Count > 0; i++)
            {
                var last = SavedSelections[SavedSelections.Count - 1];
                SavedSelections.RemoveAt(SavedSelections.Count - 1);
                RedoSelections.Add(last);

                var before = SavedSelections.LastOrDefault(s => s.PointCloud?.Id == last.PointCloud?.Id);
                Apply(doc, last.PointCloud, before);
            }
        }

        internal static void Redo(Document doc)
        {
            if (RedoSelections.Count == 0) return;

            var steps = RedoSelections[RedoSelections.Count - 1].SelectedPointClouds;
            for (var i = 0; i < steps && RedoSelections.Count > 0; i++)
            {
                var next = RedoSelections[RedoSelections.Count - 1];
                RedoSelections.RemoveAt(RedoSelections.Count - 1);
                SavedSelections.Add(next);

                Apply(doc, next.PointCloud, next);
                PointCloudInstance = next.PointCloud;
            }
        }

        internal static void Reset(Document doc)
        {
            foreach (var pointCloud in AllSelectionsOperations.Select(s => s.PointCloud).Where(p => p != null).GroupBy(p => p.Id).Select(g => g.First()))
            {
                Apply(doc, pointCloud, null);
            }

            ClearSelection();
        }

        /// <summary>
        /// Forgets the steps of the active document, leaving the clouds as they are (the lists are
        /// kept per document by RibbonHandler).
        /// </summary>
        internal static void ClearSelection()
        {
            SavedSelections.Clear();
            RedoSelections.Clear();
            AllSelectionsOperations.Clear();
            PointCloudInstance = null;
        }

        /// <summary>
        /// Drops the steps whose cloud is gone from the model, and the current cloud if it is.
        /// </summary>
        internal static void ClearPrevSnappedAndUI()
        {
            SavedSelections.RemoveAll(IsGone);
            RedoSelections.RemoveAll(IsGone);
            AllSelectionsOperations.RemoveAll(IsGone);
            if (PointCloudInstance != null && !PointCloudInstance.IsValidObject)
            {
                PointCloudInstance = null;
            }
        }

        private static bool IsGone(SelectionInfo selectionInfo) => selectionInfo.PointCloud == null || !selectionInfo.PointCloud.IsValidObject;

        /// <summary>
        /// Gives the cloud, if it is still in the document, the filter of the step's planes, or no
        /// filter when there is no step. The planes are in model coordinates and the filter in the
        /// cloud's own, so they are taken back through the cloud's transform. Returns the filter set.
        /// </summary>
        private static PointCloudFilter Apply(Document doc, PointCloudInstance pointCloud, SelectionInfo selectionInfo)
        {
            if (pointCloud == null || !(doc.GetElement(pointCloud.Id) is PointCloudInstance inModel)) return null;

            PointCloudFilter filter = null;
            if (selectionInfo != null)
            {
                var toCloud = inModel.GetTransform().Inverse;
                var planes = selectionInfo.AppliedFilterPlanes.SelectMany(p => p).Concat(selectionInfo.FilterPlanes)
                    .Select(p => Plane.CreateByNormalAndOrigin(toCloud.OfVector(p.Normal), toCloud.OfPoint(p.Origin)))
                    .ToList();
                filter = PointCloudFilterFactory.CreateMultiPlaneFilter(planes);
            }

            inModel.SetSelectionFilter(filter);
            return filter;
        }
    }
}
