/*
 * The geometry LegendCreator.Offset works with: the unit normal of a polygon (Newell's method) and
 * the crossing of two lines, each given by two points (the closest points of the two lines; the
 * same point when they meet).
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Support
{
    internal partial class LegendCreator
    {
        private static XYZ GetPolygonNormal(List<XYZ> points)
        {
            double x = 0, y = 0, z = 0;
            for (var i = 0; i < points.Count; i++)
            {
                var current = points[i];
                var next = points[(i + 1) % points.Count];
                x += (current.Y - next.Y) * (current.Z + next.Z);
                y += (current.Z - next.Z) * (current.X + next.X);
                z += (current.X - next.X) * (current.Y + next.Y);
            }

            var normal = new XYZ(x, y, z);
            return normal.GetLength() > 0 ? normal.Normalize() : XYZ.BasisZ;
        }

        /// <summary>
        /// The closest points of line p1-p2 (pa) and line p3-p4 (pb); false for parallel lines, when
        /// both are p2 and p3 (the shared vertex of two edges in a row).
        /// </summary>
        private static bool LineLineIntersect(out XYZ pa, out XYZ pb, XYZ p1, XYZ p2, XYZ p3, XYZ p4)
        {
            var p13 = p1 - p3;
            var p43 = p4 - p3;
            var p21 = p2 - p1;
            var d1343 = p13.DotProduct(p43);
            var d4321 = p43.DotProduct(p21);
            var d1321 = p13.DotProduct(p21);
            var d4343 = p43.DotProduct(p43);
            var d2121 = p21.DotProduct(p21);
            var denominator = d2121 * d4343 - d4321 * d4321;
            if (Math.Abs(denominator) < 1e-12)
            {
                pa = p2;
                pb = p3;
                return false;
            }

            var mua = (d1343 * d4321 - d1321 * d4343) / denominator;
            var mub = (d1343 + d4321 * mua) / d4343;
            pa = p1 + p21 * mua;
            pb = p3 + p43 * mub;
            return true;
        }
    }
}
