/*
 * Plan geometry of the orderings that follow a path of picked lines. Every instance gets the
 * rectangle of its bounding box in plan as its polygon. The path is walked segment by segment;
 * the first segment that reaches a polygon gives its IntersectIndex, and how far along that
 * segment it is reached (0 at the segment's start, 1 at its end) gives its Parameter. Crossing
 * reaches a polygon where the segment first enters it; Vertex reaches it where the segment passes
 * closest to the polygon's centre, provided the segment crosses the polygon. Polygons the path
 * never reaches keep IsIntersect false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.GeometryLibrary;
using AlneNex.One.GeometryLibrary.Point;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;

namespace Support;

internal static class FabricationFilters
{
    internal static IEnumerable<ElementPolygon> FilterByPolygon(IEnumerable<Instance> instances, IntersectionType intersectionType, List<Line> path)
    {
        foreach (var instance in instances)
        {
            var box = instance.Element?.get_BoundingBox(null);
            if (box is null) continue;

            var polygon = new ElementPolygon
            {
                Id = instance.Id,
                BoundingLines = ToRectangle(box.Min.X, box.Min.Y, box.Max.X, box.Max.Y),
                MaxParameter = 1,
                IntersectIndex = -1,
            };

            for (var i = 0; i < path.Count && !polygon.IsIntersect; i++)
            {
                var parameter = FirstEntry(path[i], polygon);
                if (parameter is null) continue;
                if (intersectionType == IntersectionType.Vertex)
                    parameter = ClosestTo(path[i], (box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2);
                polygon.IsIntersect = true;
                polygon.IntersectIndex = i;
                polygon.Parameter = parameter.Value;
            }

            yield return polygon;
        }
    }

    private static List<Line> ToRectangle(double minX, double minY, double maxX, double maxY)
    {
        var corners = new[] { new Point3D(minX, minY, 0), new Point3D(maxX, minY, 0), new Point3D(maxX, maxY, 0), new Point3D(minX, maxY, 0) };
        return corners.Select((corner, i) => new Line(corner, corners[(i + 1) % corners.Length])).ToList();
    }

    /// <summary>
    /// Where on the segment (0 to 1) it first enters the polygon, or null when it doesn't.
    /// </summary>
    private static double? FirstEntry(Line segment, ElementPolygon polygon)
    {
        if (new Point3D(segment.StartPoint.X, segment.StartPoint.Y, 0).IsInPolygon(polygon)) return 0;
        double? first = null;
        foreach (var edge in polygon.BoundingLines)
        {
            var t = Intersect(segment, edge);
            if (t is not null && (first is null || t < first)) first = t;
        }

        return first;
    }

    /// <summary>
    /// The parameter on a of the point where the segments a and b cross in plan.
    /// </summary>
    private static double? Intersect(Line a, Line b)
    {
        double ax = a.EndPoint.X - a.StartPoint.X, ay = a.EndPoint.Y - a.StartPoint.Y;
        double bx = b.EndPoint.X - b.StartPoint.X, by = b.EndPoint.Y - b.StartPoint.Y;
        var denominator = ax * by - ay * bx;
        if (Math.Abs(denominator) < 1e-12) return null;
        double cx = b.StartPoint.X - a.StartPoint.X, cy = b.StartPoint.Y - a.StartPoint.Y;
        var t = (cx * by - cy * bx) / denominator;
        var u = (cx * ay - cy * ax) / denominator;
        return t is >= 0 and <= 1 && u is >= 0 and <= 1 ? t : null;
    }

    private static double ClosestTo(Line segment, double x, double y)
    {
        double ax = segment.EndPoint.X - segment.StartPoint.X, ay = segment.EndPoint.Y - segment.StartPoint.Y;
        var lengthSquared = ax * ax + ay * ay;
        if (lengthSquared < 1e-12) return 0;
        var t = ((x - segment.StartPoint.X) * ax + (y - segment.StartPoint.Y) * ay) / lengthSquared;
        return Math.Clamp(t, 0, 1);
    }
}
