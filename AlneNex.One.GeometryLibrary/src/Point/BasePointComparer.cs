/*
 * Equality comparer that matches points when every coordinate differs by at most the tolerance;
 * the line-ordering code uses it with 0.0001 to group endpoints.
 */
using System.Collections.Generic;

namespace AlneNex.One.GeometryLibrary.Point
{
    public class BasePointComparer : IEqualityComparer<BasePoint>
    {
        private readonly double tolerance;

        public BasePointComparer(double tolerance = 0)
        {
            this.tolerance = tolerance;
        }

        public bool Equals(BasePoint x, BasePoint y)
        {
            return x.Equals(y, tolerance);
        }

        public int GetHashCode(BasePoint obj)
        {
            // The point classes do not override ToString, so every point of one type hashes alike
            // and grouping relies on the tolerant Equals.
            return obj.ToString().GetHashCode();
        }
    }
}
