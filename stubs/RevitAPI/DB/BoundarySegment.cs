// Revit API stand-in (host program): a segment of a room's boundary.
namespace Autodesk.Revit.DB
{
    public class BoundarySegment : APIObject
    {
        public BoundarySegment(Curve curve, ElementId elementId) { this.curve = curve; ElementId = elementId; }
        private readonly Curve curve;
        public ElementId ElementId { get; }
        public Curve GetCurve() => curve;
    }
}
