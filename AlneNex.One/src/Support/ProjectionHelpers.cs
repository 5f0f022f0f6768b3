/*
 * Holds one shared PolygonChecker created in the static constructor, and flattens points onto the
 * XY plane by setting Z to zero, e.g. (3, 4, 7) becomes (3, 4, 0).
 */
using Autodesk.Revit.DB;

namespace Support
{
    internal static class ProjectionHelpers
    {
        private static readonly PolygonChecker _polygonChecker;

        static ProjectionHelpers()
        {
            _polygonChecker = new PolygonChecker();
        }

        private static XYZ FlattenToPlane(XYZ point)
        {
            return new XYZ(point.X, point.Y, 0d);
        }
    }
}
