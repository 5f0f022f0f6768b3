/*
 * Geometry helpers for BoundingBoxXYZ: its center, a copy grown by a margin, and its eight
 * corners, mapped through a transform.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static class BoundingBoxExtensions
    {
        public static XYZ Center(this BoundingBoxXYZ bb)
        {
            // The midpoint is in the box's own coordinates, because Transform is not applied; for
            // example, Min (0,0,0) and Max (2,4,6) give (1,2,3).
            return bb.Min.Multiply(0.5).Add(bb.Max.Multiply(0.5));
        }

        public static BoundingBoxXYZ Expand(this BoundingBoxXYZ bb, double margin)
        {
            // A zero margin returns the same instance rather than a copy, so changing the result
            // changes the original.
            if (margin == 0d)
                return bb;

            // The same margin is added on every axis, and a negative margin shrinks the box.
            XYZ offset = new XYZ(margin, margin, margin);

            BoundingBoxXYZ expanded = new BoundingBoxXYZ();
            expanded.Min = bb.Min.Subtract(offset);
            expanded.Max = bb.Max.Add(offset);
            expanded.Transform = bb.Transform;

            return expanded;
        }

        /// <summary>
        /// The nested loops pick X, Y and Z each from Min or Max, which gives 2×2×2 = 8 corners.
        /// Each corner is mapped through the given transform, or the box's own transform if none is
        /// given. The corners are produced lazily.
        /// </summary>
        public static IEnumerable<XYZ> GetCorners(this BoundingBoxXYZ bb, Transform transform = null)
        {
            Transform boxTransform = transform ?? bb.Transform;
            List<XYZ> points = new List<XYZ> { bb.Min, bb.Max };

            foreach (double x in points.Select(p => p.X))
            {
                foreach (double y in points.Select(p => p.Y))
                {
                    foreach (double z in points.Select(p => p.Z))
                        yield return boxTransform.OfPoint(new XYZ(x, y, z));
                }
            }
        }
    }
}
