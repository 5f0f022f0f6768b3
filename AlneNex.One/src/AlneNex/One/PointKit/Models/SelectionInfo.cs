/*
 * Records the state of one selection step on a point cloud, and a new instance can be a snapshot
 * of another. It holds the source and cut-region clouds, the current filter planes, and stacks of
 * plane sets for undo and for applied filters. It also holds gap planes, the hide flag, the
 * operation kind, voxel solids and the cloud transform. Later edits to the source's top-level
 * lists do not change the snapshot.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using AlneNex.One.PointKit.Enums;
using AlneNex.One.PointKit.Helpers;

namespace AlneNex.One.PointKit.Models
{
    /// <summary>
    /// This class contains all the information regarding the current actions performed on point cloud. Includes source point cloud info an other properties
    /// </summary>
    public class SelectionInfo
    {


        private PointCloudInstance pointCloud;
        private PointCloudInstance cutRegionPointCloud;
        private List<Plane> filterPlanes;
        /// <summary>
        /// Each entry is a full set of planes, one List&lt;Plane&gt; per stored step.
        /// </summary>
        private List<List<Plane>> undoFilterPlanes;
        private List<List<Plane>> appliedFilterPlanes;
        private List<Plane> gapPlanes;
        /// <summary>
        /// A count, not a flag; it starts at 1.
        /// </summary>
        private int selectedPointClouds;
        private bool isHide;
        private SelectionOperation currentOperationPerformed;
        private List<Solid> voxelizeSolids;
        private Transform pointCloudTransform;

        /// <summary>
        /// A fresh selection starts as SELECT, not hidden, with the identity transform, one
        /// selected point cloud and empty lists. PointCloud and CutRegionPointCloud stay null until
        /// they are set.
        /// </summary>
        public SelectionInfo()
        {
            filterPlanes = new List<Plane>();
            undoFilterPlanes = new List<List<Plane>>();
            isHide = false;
            currentOperationPerformed = SelectionOperation.SELECT;
            voxelizeSolids = new List<Solid>();
            pointCloudTransform = Transform.Identity;
            appliedFilterPlanes = new List<List<Plane>>();
            gapPlanes = new List<Plane>();
            selectedPointClouds = 1;
        }

        /// <summary>
        /// The outer lists are new, but the plane lists nested in UndoFilterPlanes and
        /// AppliedFilterPlanes, and the Plane objects themselves, are shared with the source, so
        /// editing an inner list shows in both. VoxelizeSolids starts empty and CutRegionPointCloud
        /// is left unset. A null source, or a null list on it, throws.
        /// </summary>
        public SelectionInfo(SelectionInfo selectionInfo)
        {
            pointCloud = selectionInfo.PointCloud;
            filterPlanes = new List<Plane>(selectionInfo.FilterPlanes);
            undoFilterPlanes = new List<List<Plane>>(selectionInfo.UndoFilterPlanes);
            isHide = selectionInfo.IsHide;
            currentOperationPerformed = selectionInfo.CurrentOperationPerformed;
            voxelizeSolids = new List<Solid>();
            pointCloudTransform = selectionInfo.PointCloudTransform;
            appliedFilterPlanes = new List<List<Plane>>(selectionInfo.AppliedFilterPlanes);
            gapPlanes = new List<Plane>(selectionInfo.GapPlanes);
            selectedPointClouds = selectionInfo.SelectedPointClouds;
        }

        public PointCloudInstance PointCloud
        {
            get => pointCloud;
            set => pointCloud = value;
        }

        public PointCloudInstance CutRegionPointCloud
        {
            get => cutRegionPointCloud;
            set => cutRegionPointCloud = value;
        }

        public List<Plane> FilterPlanes
        {
            get => filterPlanes;
            set => filterPlanes = value;
        }

        public List<List<Plane>> UndoFilterPlanes
        {
            get => undoFilterPlanes;
            set => undoFilterPlanes = value;
        }

        public List<List<Plane>> AppliedFilterPlanes
        {
            get => appliedFilterPlanes;
            set => appliedFilterPlanes = value;
        }

        public List<Plane> GapPlanes
        {
            get => gapPlanes;
            set => gapPlanes = value;
        }

        public int SelectedPointClouds
        {
            get => selectedPointClouds;
            set => selectedPointClouds = value;
        }


        public bool IsHide
        {
            get => isHide;
            set => isHide = value;
        }

        public SelectionOperation CurrentOperationPerformed
        {
            get => currentOperationPerformed;
            set => currentOperationPerformed = value;
        }

        public List<Solid> VoxelizeSolids
        {
            get => voxelizeSolids;
            set => voxelizeSolids = value;
        }

        /// <summary>
        /// Starts as Transform.Identity, so readers get a usable transform before one is assigned.
        /// </summary>
        public Transform PointCloudTransform
        {
            get => pointCloudTransform;
            set => pointCloudTransform = value;
        }



    }
}
