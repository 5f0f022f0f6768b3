// Revit API stand-in (host program): a room.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public double Volume { get; set; }
        public double UnboundedHeight { get; set; }
        public double BaseOffset { get; set; }
        public double LimitOffset { get; set; }
        /// <summary>Stand-in: the room holds a point when it lies in its bounding box (the box stands for the room's volume).</summary>
        public bool IsPointInRoom(XYZ point) => BoundingBox != null && new Outline(BoundingBox.Min, BoundingBox.Max).Contains(point, 1e-9);
    }
}
