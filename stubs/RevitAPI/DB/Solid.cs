// Revit API stand-in (host program): a solid; the stand-in keeps only its volume and box.
namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        public double Volume { get; set; }
        public double SurfaceArea { get; set; }
        public BoundingBoxXYZ BoundingBox { get; set; } = new BoundingBoxXYZ();
        public BoundingBoxXYZ GetBoundingBox() => BoundingBox;
        public XYZ ComputeCentroid() => (BoundingBox.Min + BoundingBox.Max) / 2;
    }
}
