/*
 * Clips point clouds to the band between two levels, as an external event so the work runs inside
 * Revit's API context. The caller sets the clouds, the two levels, their offsets and the clouds'
 * elevation range on HandlerInstance, then raises HandlerEvent. Execute asks DerivativeProvider
 * for the clip planes. If it gets any, it applies them to every cloud through SelectionState
 * inside one transaction. IsSelectionDone records whether planes were found, so subscribers can
 * check it once TaskFinished fires.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.Enums;
using AlneNex.One.PointKit.Models;
using System.Collections.Generic;

namespace Support
{
    internal class LevelwiseSelectionEvent : IExternalEventHandler
    {
        private static ExternalEvent _handlerEvent = default!;
        private static LevelwiseSelectionEvent _handlerInstance = default!;

        internal static ExternalEvent HandlerEvent { get => _handlerEvent; set => _handlerEvent = value; }
        internal static LevelwiseSelectionEvent HandlerInstance { get => _handlerInstance; set => _handlerInstance = value; }

        private List<PointCloudInstance>? _pointClouds;
        private P2RFALevel? _firstLevel;
        private P2RFALevel? _nextLevel; 
        private double _firstLevelOffset;
        private double _nextLevelOffset;
        private double _pointCloudMinElevation;
        private double _pointCloudMaxElevation;
        /// <summary>
        /// This is rewritten on every Execute: true when planes were computed, false otherwise.
        /// </summary>
        private bool _isSelectionDone;

        public List<PointCloudInstance>? PointClouds { get => _pointClouds; set => _pointClouds = value; }
        public P2RFALevel? FirstLevel { get => _firstLevel; set => _firstLevel = value; }
        public P2RFALevel? NextLevel { get => _nextLevel; set => _nextLevel = value; }
        public double FirstLevelOffset { get => _firstLevelOffset; set => _firstLevelOffset = value; }
        public double NextLevelOffset { get => _nextLevelOffset; set => _nextLevelOffset = value; }
        public double PointCloudMinElevation { get => _pointCloudMinElevation; set => _pointCloudMinElevation = value; }
        public double PointCloudMaxElevation { get => _pointCloudMaxElevation; set => _pointCloudMaxElevation = value; }
        public bool IsSelectionDone 
        { 
            get => _isSelectionDone; 
            set => _isSelectionDone = value;
        }

        public event TaskFinishedHandler? TaskFinished;

        /// <summary>
        /// Makes the shared handler and its external event. Revit only creates external events in
        /// an API context, so the command calls this before its window opens.
        /// </summary>
        internal static void Initialize()
        {
            HandlerInstance = new LevelwiseSelectionEvent();
            HandlerEvent = ExternalEvent.Create(HandlerInstance);
        }

        public void Execute(UIApplication app)
        {
            Description.Log();

            var doc = app.ActiveUIDocument.Document;

            // Both levels must be set, and only their Offset values (the level elevations) are used,
            // together with the offsets and the clouds' min and max elevation. A null or empty
            // result skips the transaction entirely.
            var levelsFilterPlaneFromSelectedLevels = DerivativeProvider.ComputeLevelwisePlanes(FirstLevel!.Elevation, NextLevel!.Elevation, FirstLevelOffset, NextLevelOffset, PointCloudMinElevation, PointCloudMaxElevation);
            if (levelsFilterPlaneFromSelectedLevels != null && levelsFilterPlaneFromSelectedLevels.Count > 0)
            {
                IsSelectionDone = true;

                // A single transaction wraps all clouds, so the whole cut is committed once under
                // the name "PointKit_Level wise cut".
                using (Transaction transaction = new(doc))
                {
                    var status = transaction.Start("PointKit_Level wise cut");
                    foreach (var item in PointClouds!)
                    {
                        // Each cloud gets a fresh SelectionInfo, but all of them share the same
                        // plane list, and each carries the total count of clouds in this batch.
                        SelectionInfo selectionInfo = new();
                        selectionInfo.PointCloud = item;

                        // add level wise selection boundaries
                        selectionInfo.AppliedFilterPlanes.Add(levelsFilterPlaneFromSelectedLevels);
                        selectionInfo.SelectedPointClouds = PointClouds!.Count;
                        selectionInfo.CurrentOperationPerformed = SelectionOperation.SELECT_BETWEEN_LEVELS;

                        // highlight the selected point cloud
                        SelectionState.SelectPointCloudOnly(item);

                        PointCollection pts = SelectionState.ExecuteScene(selectionInfo, doc);
                    }
                    var success = transaction.Commit();
                }
            }
            else 
            {
                IsSelectionDone = false;
            }

            // This fires whether or not planes were found, so subscribers should read
            // IsSelectionDone rather than assume the cut happened.
            TaskFinished?.Invoke();

            // Once the work is done, focus returns to the plugin window if one is open; the result
            // of Activate is not checked.
            if (Utilities.ActiveWindow != null)
            {
                bool activated = Utilities.ActiveWindow.Activate();
            }

            Description.Log(false);
        }

        public string GetName()
        {
            return "PointKit Level Selection Event";
        }

        public delegate void TaskFinishedHandler();
    }
}
