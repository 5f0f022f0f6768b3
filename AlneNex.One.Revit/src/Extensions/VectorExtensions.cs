/*
 * The vector steps of a polygon offset (LegendCreator.Offset): an edge's unit direction scaled by
 * the offset applied to it (Rotate), its perpendicular in the XY plane on the side the polygon's
 * normal gives (PerpVectorXY), and a point as a Revit XYZ.
 */
using System.Windows.Media.Media3D;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static class VectorExtensions
    {
        public static Vector3D Rotate(this Vector3D direction, double delta) => direction * delta;

        public static Vector3D PerpVectorXY(this Vector3D vector, XYZ normal)
        {
            var perpendicular = new Vector3D(vector.Y, -vector.X, 0);
            return normal != null && normal.Z < 0 ? -perpendicular : perpendicular;
        }

        public static XYZ ToXYZ(this Point3D point) => new XYZ(point.X, point.Y, point.Z);
    }
}
