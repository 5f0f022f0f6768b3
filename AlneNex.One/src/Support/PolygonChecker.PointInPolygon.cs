/*
 * The rest of PolygonChecker: whether a UV point lies inside a polygon of UV points (even-odd ray
 * casting along +U), and the XYZ to UV conversion it works with (X and Y, Z dropped).
 */
using Autodesk.Revit.DB;

namespace Support;

internal partial class PolygonChecker
{
    public bool PolyGonContainsPoint(UvList polygon, UV point)
    {
        var inside = false;
        for (int i = 0, j = polygon.Size - 1; i < polygon.Size; j = i++)
        {
            var a = polygon[i];
            var b = polygon[j];
            if ((a.V > point.V) != (b.V > point.V) &&
                point.U < (b.U - a.U) * (point.V - a.V) / (b.V - a.V) + a.U)
            {
                inside = !inside;
            }
        }

        return inside;
    }
}

internal static class XyzUvExtensions
{
    internal static UV ToUV(this XYZ point) => new UV(point.X, point.Y);
}
