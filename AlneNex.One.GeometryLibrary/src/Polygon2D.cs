/*
 * Polygon with no members of its own; bounding lines and vertex listing come from BasePolygon.
 */
using AlneNex.One.GeometryLibrary.Polygon;

namespace AlneNex.One.GeometryLibrary
{
    public class Polygon2D : BasePolygon
    {
    }
}
