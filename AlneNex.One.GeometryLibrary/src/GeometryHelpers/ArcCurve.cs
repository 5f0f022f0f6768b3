/*
 * Arc curve defined by two endpoints and a center and visible only inside this assembly; it shares
 * Line's endpoint equality but has no length.
 */
using AlneNex.One.GeometryLibrary;
using AlneNex.One.GeometryLibrary.Point;
using System;

namespace GeometryHelpers
{
    internal class ArcCurve : BaseCurve
    {
        public ArcCurve(Point3D startPoint, Point3D endPoint, Point3D center) : base(startPoint, endPoint)
        {
            this.Center = center;
        }

        public Point3D Center { get; set; }

        public override object Clone()
        {
            // Start and end are copied, but the clone keeps a reference to this arc's Center
            // object, so changing one center's coordinates changes both.
            return new ArcCurve(this.StartPoint.Clone() as Point3D, this.EndPoint.Clone() as Point3D, this.Center);
        }

        public override bool Equals(BaseCurve baseCurve)
        {
            // Center is not compared, so arcs with the same endpoints in either order count as
            // equal, as does a Line with those endpoints.
            if ((this.StartPoint.Equals(baseCurve.StartPoint) && this.EndPoint.Equals(baseCurve.EndPoint))
                || (this.StartPoint.Equals(baseCurve.EndPoint) && this.EndPoint.Equals(baseCurve.StartPoint)))
            {
                return true;
            }
            return false;
        }

        public override double Length()
        {
            // Any caller asking an arc for its length gets NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
