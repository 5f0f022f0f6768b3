/*
 * Point that doubles as a 3D vector, with arithmetic operators, cross product, normalization,
 * parallel and perpendicular tests, XY projection onto lines, a signed offset from a line and an
 * even-odd point-in-polygon test. Most members return new points, but ProjectToXY and
 * ProjectPointBack change this instance. Line projection, line distance and the polygon test read
 * only X and Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.GeometryLibrary.Polygon;

namespace AlneNex.One.GeometryLibrary.Point
{
    public class Point3D : BasePoint
    {
        public Point3D(double x, double y, double z) : base(x, y, z)
        {
        }

        public Point3D()
        {
        }

        public double DistanceToXYPlan(BasePoint p2)
        {
            // Ignores Z: (0,0,5) to (3,4,0) is 5.
            return Math.Sqrt(Math.Pow(this.X - p2.X, 2) + Math.Pow(this.Y - p2.Y, 2));
        }

        public override object Clone()
        {
            return new Point3D(this.X, this.Y, this.Z);
        }

        public Point3D CrossProduct(BasePoint p)
        {
            // Right-handed: (1,0,0) × (0,0,1) gives (0,-1,0), the direction ProjectPointBack uses
            // for a line running along +X.
            double x = this.Y * p.Z - this.Z * p.Y;
            double y = this.Z * p.X - this.X * p.Z;
            double z = this.X * p.Y - this.Y * p.X;
            return new Point3D(x, y, z);
        }

        public Point3D Normalize()
        {
            // A zero vector gives NaN components, which then fail every tolerance comparison.
            return new Point3D(this.X / Magnitude, this.Y / Magnitude, this.Z / Magnitude);
        }

        public bool IsPerpendicularTo(BasePoint vec2, double tolerance = 0)
        {
            // Inputs are not normalized, so the tolerance scales with their lengths.
            return Math.Abs(this.DotProduct(vec2)) <= tolerance;
        }

        /// <summary>
        /// Determine if point is parallell with toher point
        /// </summary>
        /// <param name="vec2"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public bool IsParallelTo(Point3D vec2, double tolerance = 0)
        {
            // Absolute cosine, so opposite directions also count as parallel.
            return (Math.Abs(Math.Abs(this.Normalize().DotProduct(vec2.Normalize())) - 1) <= tolerance);
        }

        /// <summary>
        /// Move Point in given vector for given distance
        /// </summary>
        /// <param name="normalizedVector"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public Point3D MoveInDir(BasePoint normalizedVector, double distance)
        {
            // Moves distance times the vector as given: (0,0,2) with distance 3 moves 6 units.
            double x = this.X + distance * normalizedVector.X;
            double y = this.Y + distance * normalizedVector.Y;
            double z = this.Z + distance * normalizedVector.Z;
            return new Point3D(x, y, z);
        }

        /// <summary>
        /// Project point to XY plane
        /// </summary>
        /// <param name="normalizedVector"></param>
        /// <returns></returns>
        public Point3D ProjectToXY(BasePoint normalizedVector)
        {
            // Moves along the vector by this point's own Z, then zeroes this instance's Z; the
            // returned point is separate, e.g. (1,1,2) with (0,0,-1) gives (1,1,0).
            Point3D p = this.MoveInDir(normalizedVector, this.Z);
            this.Z = 0;
            return p;
        }

        /// <summary>
        /// Calculate nesrest point on line
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public Point3D ProjectPointOnLine(Line line)
        {
            Point3D startPt = line.StartPoint;
            Point3D endPt = line.EndPoint;

            // r places the perpendicular foot on the infinite line in XY, unclamped: line
            // (0,0)-(4,0) and point (1,3) give r = 4/16 = 0.25 and foot (1,0). A line with no XY
            // extent divides by zero.
            double r = ((this.X - startPt.X) * (endPt.X - startPt.X) + (this.Y - startPt.Y) * (endPt.Y - startPt.Y))
                       / (Math.Pow(endPt.X - startPt.X, 2) + Math.Pow(endPt.Y - startPt.Y, 2));

            // Result Z is the start point's Z, whatever this point's Z is.
            return new Point3D(
                startPt.X + r * (endPt.X - startPt.X),
                startPt.Y + r * (endPt.Y - startPt.Y),
                startPt.Z
                );
        }

        public double DistanceToLine(Line line)
        {
            Point3D p = this.ProjectPointOnLine(line);
            // Perpendicular XY distance to the infinite line, so points beyond either end still
            // get their offset.
            return Math.Sqrt(Math.Pow(p.X - this.X, 2) + Math.Pow(p.Y - this.Y, 2));
        }

        public void ProjectPointBack(Line line)
        {
            Point3D p = line.StartPoint;
            // Lifting this point to the start's Z keeps the offset from the foot in the XY plane.
            Point3D p1 = new Point3D(this.X, this.Y, p.Z);

            Point3D nearestPoint = this.ProjectPointOnLine(line);

            double dist = Math.Sqrt(Math.Pow(nearestPoint.X - this.X, 2) + Math.Pow(nearestPoint.Y - this.Y, 2));
            Point3D direction = (line.Vector).CrossProduct(new Point3D(0, 0, 1)).Normalize();

            Point3D p2 = (p1 - nearestPoint).Normalize();

            // Distance stays positive only when the normalized offset equals normalized Vector × +Z per axis
            // within 0.00001; for line (0,0,0)-(1,0,0) that is (0,-1,0), so point (0.5,-2) ends as
            // (0.5,0,2) and (0.5,2) as (0.5,0,-2).
            if (!(direction.Equals(p2, 0.00001)))
                dist = -dist;

            // X and Y become the foot, and Z now holds the signed distance rather than a height.
            this.X = nearestPoint.X;
            this.Y = nearestPoint.Y;
            this.Z = dist;
        }

        /// <summary>
        /// Determine if point is in polygon. It creates virtual ray in +X direction and 
        /// counts number of ray intersection with polygon edges.
        /// If number of intesections is add-indicator that point
        /// is in polygon otherwise it is an indicator that point is outside polygon.
        /// </summary>
        /// <param name="vertices"></param>
        /// <returns></returns>
        public bool IsInPolygon(IList<Point3D> vertices)
        {
            // Fewer than three vertices enclose no area.
            if (vertices.Count < 3)
                return false;

            bool inPolygon = false;
            // Starting from the last vertex makes the first edge the closing one from last to
            // first.
            Point3D indexPolygon = vertices[vertices.Count - 1];

            foreach(var vertex in vertices)
            {
                //determine if ray even cross Y of this.point
                if (isBetween(this.Y, indexPolygon.Y, vertex.Y))
                {
                    // For an edge strictly straddling the point's Y, this is where it meets that
                    // Y; a crossing at or right of X toggles. Square (0,0),(2,0),(2,2),(0,2) with
                    // point (1,1): only the x=2 edge crosses right of 1, one toggle, inside.
                    if ((this.Y - indexPolygon.Y) / (vertex.Y - indexPolygon.Y) * (vertex.X - indexPolygon.X) + indexPolygon.X >= this.X)
                    {
                        inPolygon = !inPolygon;
                    }
                }
                /*
                count as intersect only half little/big Y of lines
                otherwise it is count twice
                */
                else if (this.Y == indexPolygon.Y && this.X < indexPolygon.X && vertex.Y > this.Y)
                {
                    // An edge leaving a ray vertex right of the point toggles only if it rises;
                    // with the mirror check, a boundary passing through that vertex toggles once,
                    // a peak never and a valley twice.
                    inPolygon = !inPolygon;
                }
                else if (this.Y == vertex.Y && this.X < vertex.X && indexPolygon.Y > this.Y)
                {
                    // Mirror case for an edge ending at a ray vertex, toggling only when its start
                    // lies above.
                    inPolygon = !inPolygon;
                }
                
                indexPolygon = vertex;
            }
            return inPolygon;
        }

        /// <summary>
        /// Determine wether point is in polygon
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public bool IsInPolygon(BasePolygon polygon)
        {
            // Vertices are the bounding lines' start points, so the lines need to run head to tail
            // for the edges to follow the outline.
            return this.IsInPolygon(polygon.GetVertices().ToList());
        }

        private bool isBetween(double point, double a, double b)
        {
            // The product is negative only when point lies strictly between a and b in either
            // order; matching an endpoint gives 0 and false.
            return (((point - a) * (point - b)) < 0);
        }

        public static Point3D operator -(Point3D b, Point3D c)
        {
            double x = b.X - c.X;
            double y = b.Y - c.Y;
            double z = b.Z - c.Z;
            return new Point3D(x, y, z);
        }

        public static Point3D operator -(Point3D b)
        {
            double x = -b.X;
            double y = -b.Y;
            double z = -b.Z;
            return new Point3D(x, y, z);
        }

        public static Point3D operator +(Point3D b, Point3D c)
        {
            double x = b.X + c.X;
            double y = b.Y + c.Y;
            double z = b.Z + c.Z;
            return new Point3D(x, y, z);
        }

        public static Point3D operator *(Point3D b, double c)
        {
            // The double-first overload below delegates here.
            double x = c * b.X;
            double y = c * b.Y;
            double z = c * b.Z;
            return new Point3D(x, y, z);
        }

        public static Point3D operator *(double c, Point3D b)
        {
            return b * c;
        }

        public static Point3D operator /(Point3D b, double c)
        {
            // Dividing by 0 gives infinities or NaN, following double arithmetic.
            double x = b.X / c;
            double y = b.Y / c;
            double z = b.Z / c;
            return new Point3D(x, y, z);
        }
    }
}
