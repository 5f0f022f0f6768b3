// Revit API stand-in (host program): an open view window.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIView
    {
        private readonly View view;
        internal UIView(View view) { this.view = view; }
        public ElementId ViewId => view.Id;
        public Rectangle GetWindowRectangle() => new Rectangle(0, 0, 1600, 900);
        public IList<XYZ> GetZoomCorners() => new List<XYZ> { new XYZ(view.Outline.Min.U, view.Outline.Min.V, 0), new XYZ(view.Outline.Max.U, view.Outline.Max.V, 0) };
        public void ZoomAndCenterRectangle(XYZ viewCorner1, XYZ viewCorner2) { }
        public void ZoomToFit() { }
        public void Zoom(double zoomFactor) { }
        public void Close() { }
    }
}
