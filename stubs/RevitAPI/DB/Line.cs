// Revit API stand-in (host program): a straight curve.
namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private XYZ start, end;
        private Line(XYZ start, XYZ end, bool bound) { this.start = start; this.end = end; IsBound = bound; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.DistanceTo(endpoint2) < 1e-9) throw new Exceptions.ArgumentsInconsistentException("Curve length is too small for Revit's tolerance.");
            return new Line(endpoint1, endpoint2, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize(), false);

        public XYZ Origin => start;
        public XYZ Direction => (end - start).Normalize();
        public override double Length => start.DistanceTo(end);
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        public override XYZ Evaluate(double parameter, bool normalized) => start + (end - start) * (normalized ? parameter : parameter / Length);
        public override Curve CreateTransformed(Transform transform) => new Line(transform.OfPoint(start), transform.OfPoint(end), IsBound);
        public override Curve CreateReversed() => new Line(end, start, IsBound);
    }
}
