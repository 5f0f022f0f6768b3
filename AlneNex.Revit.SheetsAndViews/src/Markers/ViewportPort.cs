/*
 * Wraps a Viewport and caches its projection-to-sheet and model-to-projection transforms, fetching
 * each from the Revit API on first read.
 */
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews;

namespace Markers
{
    internal partial class ViewportPort : PortBase<Viewport>
    {
        private Transform _projectionToSheetTransform = null;
        private Transform _modelToProjectionTransform = null;

        public ViewportPort(Viewport portElement) : base(portElement)
        {
        }

        /// <summary>
        /// Cached after the first read, so it does not follow later moves of the viewport.
        /// </summary>
        public Transform ProjectionToSheetTransform => this._projectionToSheetTransform ?? (this._projectionToSheetTransform = this.PortElementAsT.GetProjectionToSheetTransform());
        public Transform ModelToProjectionTransform => this._modelToProjectionTransform ?? (this._modelToProjectionTransform = this.View.GetViewModelToProjectionTransform());
    }
}
