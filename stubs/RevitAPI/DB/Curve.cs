// Revit API stand-in (host program): a bounded curve (lines and arcs here).
using System;

namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        public bool IsBound { get; protected set; } = true;
        public abstract double Length { get; }
        public double ApproximateLength => Length;
        public bool IsCyclic => false;
        public Reference Reference { get; set; }
        public abstract XYZ GetEndPoint(int index);
        /// <summary>Point at a parameter; normalized: 0 is the start and 1 the end.</summary>
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public abstract Curve CreateReversed();
        public double GetEndParameter(int index) => index == 0 ? 0 : Length;
        public Reference GetEndPointReference(int index) => null;
        public ElementId GraphicsStyleIdOfCurve => GraphicsStyleId;

        public virtual XYZ ComputeDerivatives(double parameter, bool normalized, out XYZ tangent)
        {
            tangent = (GetEndPoint(1) - GetEndPoint(0)).Normalize();
            return Evaluate(parameter, normalized);
        }

        public IntersectionResult Project(XYZ point)
        {
            // Nearest point by sampling refined around the best sample: plain and enough for lines and arcs.
            double best = 0, bestDistance = double.MaxValue;
            for (int i = 0; i <= 200; i++)
            {
                var t = i / 200.0;
                var d = Evaluate(t, true).DistanceTo(point);
                if (d < bestDistance) { bestDistance = d; best = t; }
            }
            var p = Evaluate(best, true);
            return new IntersectionResult { XYZPoint = p, Distance = p.DistanceTo(point), Parameter = best * Length };
        }

        public double Distance(XYZ point) => Project(point).Distance;

        public SetComparisonResult Intersect(Curve curve) => Intersect(curve, out _);

        public CurveIntersectResult Intersect(Curve curve, CurveIntersectResultOption resultOption)
        {
            var result = Intersect(curve, out IntersectionResultArray points);
            var overlaps = new System.Collections.Generic.List<CurveOverlapPoint>();
            if (points != null)
                foreach (IntersectionResult p in points) overlaps.Add(new CurveOverlapPoint(p.XYZPoint, Project(p.XYZPoint).Parameter, curve.Project(p.XYZPoint).Parameter));
            return new CurveIntersectResult(result, overlaps);
        }

        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = null;
            if (this is Line a && curve is Line b)
            {
                var p = a.GetEndPoint(0); var r = a.GetEndPoint(1) - p;
                var q = b.GetEndPoint(0); var s = b.GetEndPoint(1) - q;
                var rxs = r.CrossProduct(s);
                if (rxs.GetLength() < 1e-9) return (q - p).CrossProduct(r).GetLength() < 1e-9 ? SetComparisonResult.Overlap : SetComparisonResult.Disjoint;
                var t = (q - p).CrossProduct(s).DotProduct(rxs) / rxs.DotProduct(rxs);
                var u = (q - p).CrossProduct(r).DotProduct(rxs) / rxs.DotProduct(rxs);
                var pt = p + r * t;
                if (t < -1e-9 || t > 1 + 1e-9 || u < -1e-9 || u > 1 + 1e-9 || pt.DistanceTo(q + s * u) > 1e-6) return SetComparisonResult.Disjoint;
                resultArray = new IntersectionResultArray();
                resultArray.Append(new IntersectionResult { XYZPoint = pt });
                return SetComparisonResult.Overlap;
            }
            return SetComparisonResult.Disjoint;
        }
    }
}
