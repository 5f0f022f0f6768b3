// Revit API stand-in (host program): an MEP space.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        public double Volume { get; set; }
        public double UnboundedHeight { get; set; }
        public Architecture.Room Room { get; set; }
        /// <summary>Stand-in: the space holds a point when it lies in its bounding box.</summary>
        public bool IsPointInSpace(XYZ point) => BoundingBox != null && new Outline(BoundingBox.Min, BoundingBox.Max).Contains(point, 1e-9);
    }
}
