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
                return Math.Abs(value - double.Parse(q)) < 0.0001;
            }

            return string.Equals(p, q);
        }

        public int GetHashCode(string obj)
        {
            if (double.TryParse(obj, out var value))
            {
                // Rounding to four places makes "2.50001" and "2.5" hash alike.
                var rounded = Math.Round(value, 4);
                return rounded.GetHashCode();
            }

            return obj.GetHashCode();
        }
    }
}
