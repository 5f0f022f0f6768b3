/*
 * Adds the counter to a numeric start value and zero-pads the result. For example, 7 plus 5 with a
 * width of three gives "012". Non-numeric text goes to GetTextSequenceNumber instead.
 */
using AlneNex.One.ReOrdering.Core.Models;
using System;

namespace Support;

internal static partial class SequenceNumberFormatter
{
    public static string GetSequenceNumber(string value, long counter, LeadingZero leadingZero)
    {
        long number;
        if (!long.TryParse(value, out number))
        {
            return GetTextSequenceNumber(value, counter);
        }

        number += counter;
        string format =
            $"D{leadingZero?.ZeroCount ?? 0}";

        return number.ToString(format);
    }
}
