// Revit API stand-in (host program): an element's location as a point.
namespace Autodesk.Revit.DB
{
    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point) { Point = point; }
        public XYZ Point { get; set; }
        public double Rotation { get; set; }
        public override bool Move(XYZ translation) { Point = Point + translation; return true; }
        public override bool Rotate(Line axis, double angle) { Rotation += angle; Point = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin).OfPoint(Point); return true; }
    }
}
