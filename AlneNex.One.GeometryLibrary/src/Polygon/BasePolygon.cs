/*
 * Polygon stored as its bounding lines; vertices are each line's start point in list order, and
 * BoundingLines is null until assigned.
 */
using System.Collections.Generic;
using AlneNex.One.GeometryLibrary.Point;

namespace AlneNex.One.GeometryLibrary.Polygon
{
    public class BasePolygon
    {
        public BasePolygon()
        {
        }

        public List<Line> BoundingLines { get; set; }

        public IEnumerable<Point3D> GetVertices() => this.BoundingLines.ToVertices();
    }
}
