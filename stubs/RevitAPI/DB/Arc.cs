// Revit API stand-in (host program): a circular arc.
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private readonly double startAngle, endAngle;

        private Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            Center = center; Radius = radius; this.startAngle = startAngle; this.endAngle = endAngle;
            XDirection = xAxis.Normalize(); YDirection = yAxis.Normalize();
        }

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            new Arc(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);

        /// <summary>The arc from end0 to end1 through pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            var a = end0; var b = pointOnArc; var c = end1;
            var ab = b - a; var ac = c - a;
            var n = ab.CrossProduct(ac);
            if (n.GetLength() < 1e-9) throw new Exceptions.ArgumentsInconsistentException("The points are on one line.");
            var center = a + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * n.DotProduct(n));
            var x = (a - center).Normalize();
            var normal = n.Normalize();
            var y = normal.CrossProduct(x);
            double Angle(XYZ p) { var d = p - center; var t = Math.Atan2(d.DotProduct(y), d.DotProduct(x)); return t < 0 ? t + 2 * Math.PI : t; }
            return new Arc(center, (a - center).GetLength(), 0, Angle(c), x, y);
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        public override double Length => Radius * Math.Abs(endAngle - startAngle);
        private XYZ At(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));
        public override XYZ GetEndPoint(int index) => At(index == 0 ? startAngle : endAngle);
        public override XYZ Evaluate(double parameter, bool normalized) =>
            At(startAngle + (endAngle - startAngle) * (normalized ? parameter : parameter / Math.Max(Length, 1e-12)));
        public override Curve CreateTransformed(Transform transform) =>
            new Arc(transform.OfPoint(Center), Radius, startAngle, endAngle, transform.OfVector(XDirection), transform.OfVector(YDirection));
        public override Curve CreateReversed() => Create(GetEndPoint(1), GetEndPoint(0), Evaluate(0.5, true));
    }
}
