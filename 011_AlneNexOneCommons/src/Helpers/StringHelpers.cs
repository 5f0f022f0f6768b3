/*
 * String comparison used to recognise fixed messages: equal when the texts match after trimming,
 * ignoring case.
 */
using System;

namespace AlneNex.One.Commons.Helpers
{
    public static class StringHelpers
    {
        public static bool IsSameString(this string value, string other)
        {
            if (value == null || other == null) return value == other;
            return string.Equals(value.Trim(), other.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
