/*
 * Static store of point-cloud selection history shared across the add-in: saved selections,
 * selections held for redo, a list of all selection operations, and the point cloud they refer to.
 * The lists exist from type initialisation, and each setter replaces the list object outright.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.PointKit.Models;

namespace Support
{
    internal static partial class SelectionState
    {
        private static PointCloudInstance pointCloudInstance;
        private static List<SelectionInfo> savedSelections = new List<SelectionInfo>();
        private static List<SelectionInfo> redoSelections = new List<SelectionInfo>();
        private static List<SelectionInfo> allSelectionsOperations = new List<SelectionInfo>();

        internal static List<SelectionInfo> SavedSelections
        {
            get => savedSelections;
            set => savedSelections = value;
        }

        /// <summary>
        /// A caller that kept the old list keeps it after a setter replaces it, and later changes
        /// to the new list do not reach that caller.
        /// </summary>
        internal static List<SelectionInfo> RedoSelections
        {
            get => redoSelections;
            set => redoSelections = value;
        }

        internal static List<SelectionInfo> AllSelectionsOperations
        {
            get => allSelectionsOperations;
            set => allSelectionsOperations = value;
        }

        internal static PointCloudInstance PointCloudInstance
        {
            get => pointCloudInstance;
            set => pointCloudInstance = value;
        }
    }
}
