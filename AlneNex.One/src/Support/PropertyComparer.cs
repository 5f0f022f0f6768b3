/*
 * Compares two objects by the string value of one named property, for sorting in either direction.
 */
using System.Collections;

namespace Support;

internal partial class PropertyComparer : IComparer
{
    private readonly bool direction;
    private readonly string propertyName;

    public PropertyComparer(string propertyName, bool direction)
    {
        this.direction = direction;
        this.propertyName = propertyName;
    }

    public int Compare(object? x, object? y)
    {
        var first = GetPropertyValue(x);
        var second = GetPropertyValue(y);
        // False negates the result to sort descending; string.Compare puts null before any text.
        return (direction ? 1 : -1) * string.Compare(first, second);
    }
}
