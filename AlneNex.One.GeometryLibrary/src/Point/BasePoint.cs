/*
 * Base for 2D and 3D points that also serve as vectors: three mutable coordinates with per-axis
 * tolerant equality, Euclidean distance, dot product and length.
 */
using System;

namespace AlneNex.One.GeometryLibrary.Point
{
    public abstract class BasePoint : IEquatable<BasePoint>, ICloneable
    {
        public BasePoint(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Defaults to the origin, which also serves as a zero vector.
        /// </summary>
        public BasePoint() : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Magnitude of current point
        /// </summary>
        public double Magnitude => Math.Sqrt(Math.Pow(this.X, 2) + Math.Pow(this.Y, 2) + Math.Pow(this.Z, 2));

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public bool Equals(BasePoint pt2)
        {
            // Exact comparison, used by list Contains and the line-equality checks.
            return this.Equals(pt2, 0);
        }

        public bool Equals(BasePoint pt2, double tolerance)
        {
            // Each axis is tested on its own, a box rather than a sphere: at tolerance 0.1,
            // (0,0,0) and (0.1,0.1,0.1) match although they are about 0.173 apart.
            if (Math.Abs(this.X - pt2.X) <= tolerance)
            {
                if (Math.Abs(this.Y - pt2.Y) <= tolerance)
                {
                    if (Math.Abs(this.Z - pt2.Z) <= tolerance)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public abstract object Clone();

        public double DistanceTo(BasePoint p2)
        {
            // Full 3D distance; (0,0,0) to (3,4,12) gives 13.
            return Math.Sqrt(Math.Pow(this.X - p2.X, 2) + Math.Pow(this.Y - p2.Y, 2) + Math.Pow(this.Z - p2.Z, 2));
        }

        public double DotProduct(BasePoint p2)
        {
            // Equals the cosine of the angle between the vectors only when both have unit length.
            return this.X * p2.X + this.Y * p2.Y + this.Z * p2.Z;
        }
    }
}
