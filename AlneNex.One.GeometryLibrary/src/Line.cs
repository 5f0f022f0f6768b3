/*
 * Straight segment between two 3D points, with its direction vector, length, a point-on-segment
 * test, a parallel offset and vertex copies. The endpoint objects are shared with whoever built
 * the line, except in Clone and GetPoints, which copy them, and MoveLine, which builds new ones.
 */
using AlneNex.One.GeometryLibrary.Point;
using System.Collections.Generic;

namespace AlneNex.One.GeometryLibrary
{
    public class Line : BaseCurve
    {
        public Line(Point3D startPoint, Point3D endPoint) : base(startPoint, endPoint)
        {
        }

        /// <summary>
        /// Unnormalized end-minus-start vector, rebuilt on each access: (1,2,0) to (4,6,0) gives
        /// (3,4,0).
        /// </summary>
        public Point3D Vector => new Point3D(
                   this.EndPoint.X - this.StartPoint.X,
                   this.EndPoint.Y - this.StartPoint.Y,
                   this.EndPoint.Z - this.StartPoint.Z
               );

        public override object Clone()
        {
            return new Line(this.StartPoint.Clone() as Point3D, this.EndPoint.Clone() as Point3D);
        }

        public override bool Equals(BaseCurve baseCurve)
        {
            // Exact coordinate match in either direction, so a reversed segment equals the
            // original; the ordering walk relies on this when removing lines.
            if ((this.StartPoint.Equals(baseCurve.StartPoint) && this.EndPoint.Equals(baseCurve.EndPoint))
                || (this.StartPoint.Equals(baseCurve.EndPoint) && this.EndPoint.Equals(baseCurve.StartPoint)))
            {
                return true;
            }
            return false;
        }

        public override double Length()
        {
            return this.StartPoint.DistanceTo(this.EndPoint);
        }

        /// <summary>
        /// Check if given point is an element of given line
        /// </summary>
        /// <param name="p"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public bool IsPointOnLine(Point3D p, double tolerance = 0)
        {
            // Checking endpoints first returns before Normalize would see a zero-length v1 for p
            // at StartPoint.
            if (p.Equals(this.StartPoint, tolerance) || p.Equals(this.EndPoint, tolerance))
            {
                return true;
            }
            Point3D v1 = p - this.StartPoint;
            Point3D v2 = this.EndPoint - this.StartPoint;
            // Tolerance bounds how far the cosine between start-to-p and the segment may fall
            // below 1, not a distance: for (0,0,0)-(4,0,0), p (2,0,0) gives cosine 1 and 2 < 4, so
            // true, while (-2,0,0) gives cosine -1 and false.
            if (System.Math.Abs(v1.Normalize().DotProduct(v2.Normalize()) - 1) <= tolerance)
            {
                // Strictly shorter than the segment, so points past EndPoint fail; EndPoint itself
                // was already accepted above.
                return v1.Magnitude < v2.Magnitude;
            }
            return false;
        }

        /// <summary>
        /// Move Line by -/+- distance in given vector
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        public Line MoveLine(double distance, Point3D vector)
        {
            // The vector is used unnormalized, so one of length 2 moves the line twice the
            // distance.
            Point3D startPoint = this.StartPoint.MoveInDir(vector, distance);
            Point3D endPoint = this.EndPoint.MoveInDir(vector, distance);
            return new Line(startPoint, endPoint);
        }

        /// <summary>
        /// Get vertices from line
        /// </summary>
        /// <returns></returns>
        public List<BasePoint> GetPoints()
        {
            List<BasePoint> points = new List<BasePoint>();
            points.Add(this.StartPoint.Clone() as Point3D);
            points.Add(this.EndPoint.Clone() as Point3D);
            return points;
        }
    }
}
