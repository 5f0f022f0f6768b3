// Revit API stand-in (host program): a 2D box given by its Min and Max points.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxUV : APIObject
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; } = UV.Zero;
        public UV Max { get; set; } = UV.Zero;
    }
}
