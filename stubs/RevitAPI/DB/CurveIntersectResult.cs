// Revit API stand-in (host program): the result of intersecting two curves.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveIntersectResult : APIObject
    {
        private readonly List<CurveOverlapPoint> overlaps;
        internal CurveIntersectResult(SetComparisonResult result, List<CurveOverlapPoint> overlaps) { Result = result; this.overlaps = overlaps; }
        public SetComparisonResult Result { get; }
        public IList<CurveOverlapPoint> GetOverlaps() => overlaps.ToList();
    }
}
