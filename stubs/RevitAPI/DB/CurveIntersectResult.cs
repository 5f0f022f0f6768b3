// Revit API stand-in (host program): where two curves meet, as Curve.Intersect(curve, option) reports it.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum CurveIntersectResultOption { Simple = 0, Detailed = 1 }

    public class CurveOverlapPoint
    {
        internal CurveOverlapPoint(XYZ point) { Point = point; }
        public XYZ Point { get; }
    }

    public class CurveIntersectResult
    {
        private readonly IList<CurveOverlapPoint> overlaps;
        internal CurveIntersectResult(SetComparisonResult result, IList<CurveOverlapPoint> overlaps) { Result = result; this.overlaps = overlaps; }
        public SetComparisonResult Result { get; }
        public IList<CurveOverlapPoint> GetOverlaps() => overlaps;
    }
}
