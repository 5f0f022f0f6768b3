// Revit API stand-in (host program): a plane through an origin with a normal.
namespace Autodesk.Revit.DB
{
    public class Plane : APIObject
    {
        private Plane(XYZ normal, XYZ origin, XYZ xVec, XYZ yVec) { Normal = normal; Origin = origin; XVec = xVec; YVec = yVec; }
        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            var n = normal.Normalize();
            var x = (System.Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ.CrossProduct(n) : XYZ.BasisX.CrossProduct(n).CrossProduct(n).Negate()).Normalize();
            if (n.IsAlmostEqualTo(XYZ.BasisZ)) x = XYZ.BasisX;
            return new Plane(n, origin, x, n.CrossProduct(x));
        }

        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) =>
            new Plane(basisX.CrossProduct(basisY).Normalize(), origin, basisX.Normalize(), basisY.Normalize());

        public static Plane CreateByThreePoints(XYZ point1, XYZ point2, XYZ point3)
        {
            var x = (point2 - point1).Normalize();
            var n = x.CrossProduct(point3 - point1).Normalize();
            return new Plane(n, point1, x, n.CrossProduct(x));
        }

        public void Project(XYZ point, out UV uv, out double distance)
        {
            var d = point - Origin;
            uv = new UV(d.DotProduct(XVec), d.DotProduct(YVec));
            distance = System.Math.Abs(d.DotProduct(Normal));
        }
    }
}
