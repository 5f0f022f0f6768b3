/*
 * Compares strings as numbers when the first parses as a double, with values within 0.0001 counted
 * equal, e.g. "2.50001" and "2.5"; otherwise it uses ordinal text equality.
 */
using System;
using System.Collections.Generic;

namespace Support
{
    internal class NumericAwareStringComparer : IEqualityComparer<string>
    {
        public bool Equals(string p, string q)
        {
            if (double.TryParse(p, out var value))
            {
                return double.TryParse(q, out var other) && Math.Abs(value - other) < 0.0001;
            }

            return string.Equals(p, q);
        }

        public int GetHashCode(string obj)
        {
            if (double.TryParse(obj, out var value))
            {
                // Values within the tolerance may round differently, so every number shares one hash.
                return 0;
            }

            return obj.GetHashCode();
        }
    }
}
