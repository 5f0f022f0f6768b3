// Revit API stand-in (host program): the shape of a view's crop region (a rectangle unless a loop was set).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ViewCropRegionShapeManager : APIObject
    {
        private CurveLoop shape;

        public bool ShapeSet => shape != null;
        public bool CanHaveShape => true;
        public bool IsCropRegionShapeValid(CurveLoop boundary) => boundary != null && !boundary.IsOpen() && boundary.NumberOfCurves() >= 3;

        public void SetCropShape(CurveLoop boundary)
        {
            if (!IsCropRegionShapeValid(boundary)) throw new Exceptions.ArgumentException("The boundary is not a valid crop shape.");
            shape = CurveLoop.CreateViaCopy(boundary);
        }

        public void RemoveCropRegionShape() => shape = null;
        public IList<CurveLoop> GetCropShape() => shape == null ? new List<CurveLoop>() : new List<CurveLoop> { CurveLoop.CreateViaCopy(shape) };
    }
}
