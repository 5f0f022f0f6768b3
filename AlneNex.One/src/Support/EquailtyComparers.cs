/*
 * Equality comparers for XYZ. DirectionComparer treats vectors as equal when their normalized
 * forms agree within 0.001, and PointComparer requires each coordinate to be within 1e-5.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Support;

/// <summary>
/// Provides comparer for comparing 3d directions with correct tolerance
/// </summary>
internal class DirectionComparer : IEqualityComparer<XYZ>
{
    public bool Equals(XYZ dir1, XYZ dir2)
    {
        // Normalizing first ignores length, so (2,0,0) and (5,0,0) compare equal while (1,0,0) and
        // (-1,0,0) do not.
        var a = dir1.Normalize();
        var b = dir2.Normalize();
        var t = .001;
        return a.IsAlmostEqualTo(b, t);
    }

    public int GetHashCode(XYZ dir)
    {
        // Tolerance-based equality is not transitive, so only a constant hash keeps equal directions together.
        return 0;
    }
}

internal class PointComparer : IEqualityComparer<XYZ>
{
    public bool Equals(XYZ p, XYZ q)
    {
        return (Math.Abs(p.X - q.X) <= 1e-5) && (Math.Abs(p.Y - q.Y) <= 1e-5) && (Math.Abs(p.Z - q.Z) <= 1e-5);
    }

    public int GetHashCode(XYZ obj)
    {
        // Tolerance-based equality is not transitive, so only a constant hash keeps equal points together.
        return 0;
    }
}
