/*
 * Treats two spans as equal when their start points match within 0.00001 on X, Y and Z, while
 * hashing every span to one constant, since tolerance matching cannot be bucketed exactly.
 */
using System.Collections.Generic;
using static System.Math;

namespace Support
{
    internal class LineEqualityComparer : IEqualityComparer<LineSpan>
    {
        public bool Equals(LineSpan p, LineSpan q)
        {
            // Example: starts (1,2,3) and (1.000005,2,3) are equal. A gap above the tolerance on
            // any one axis makes them unequal.
            if (Abs(p.StartPoint.X - q.StartPoint.X) <= 0.00001)
                if (Abs(p.StartPoint.Y - q.StartPoint.Y) <= 0.00001)
                    if (Abs(p.StartPoint.Z - q.StartPoint.Z) <= 0.00001)
                        return true;
            return false;
        }

        public int GetHashCode(LineSpan obj)
        {
            return 0;
        }
    }
}
