/*
 * Returns the points where two curves meet, taken from a detailed Revit intersection.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static class CurveIntersectionExtensions
    {
        public static List<XYZ> GetIntersectionPoints(this Curve curve, Curve otherCurve, bool requireOverlap = false)
        {
            CurveIntersectResult result = curve.Intersect(otherCurve, CurveIntersectResultOption.Detailed);

            // The && binds first, so an empty list comes from a null result, or from
            // requireOverlap being set when the result is not Overlap.
            if (result == null || requireOverlap && result.Result != SetComparisonResult.Overlap)
                return new List<XYZ>();

            IList<CurveOverlapPoint> overlaps = result.GetOverlaps();

            // When the intersection reports no overlap points, an empty list is returned instead
            // of null.
            if (overlaps != null && overlaps.Count != 0)
                return overlaps.Select(o => o.Point).ToList();

            return new List<XYZ>();
        }
    }
}
