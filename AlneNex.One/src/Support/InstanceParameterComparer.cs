/*
 * Orders Instance objects by the text of their parameter value. Both the IComparer and
 * IComparer<Instance> paths end in the typed Compare, and direction flips the sign of every
 * result.
 */
using System.Collections;
using System.Collections.Generic;
using AlneNex.One.ReOrdering.Core.Models;

namespace Support;

internal class InstanceParameterComparer : IComparer, IComparer<Instance>
{
    private readonly bool mDirection = false;

    public InstanceParameterComparer(bool direction)
    {
        mDirection = direction;
    }

    public int Compare(object x, object y)
    {
        return Compare(x as Instance, y as Instance);
    }

    public int Compare(Instance x, Instance y)
    {
        var xParam = x.SelectedParameter?.Value;
        var yParam = y.SelectedParameter?.Value;


        // A missing parameter or value counts as empty text, which is non-numeric and shorter than
        // any other text.
        xParam ??= string.Empty;
        yParam ??= string.Empty;

        var xIsNumeric = int.TryParse(xParam, out var xNumber);
        var yIsNumeric = int.TryParse(yParam, out var yNumber);

        // With true, the order is ascending with numbers before text, for example 2, 10, "B",
        // "AA". With false the whole order is reversed, so text comes first.
        var direction = mDirection ? 1 : -1;

        // Both are numeric
        if (xIsNumeric && yIsNumeric)
        {
            return direction * xNumber.CompareTo(yNumber);
        }

        // Numeric values come first
        if (xIsNumeric)
            return direction * -1;
        if (yIsNumeric)
            return direction;

        // Text sorts by length first, so "B2" comes before "A10". Equal lengths fall back to an
        // ordinal, case-insensitive comparison, so "a1" and "A1" tie.
        var lengthComparison = xParam.Length.CompareTo(yParam.Length);

        if (lengthComparison != 0)
            return direction * lengthComparison;

        return direction * string.Compare(
            xParam,
            yParam,
            System.StringComparison.OrdinalIgnoreCase);
    }
}
