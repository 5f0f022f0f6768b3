/*
 * Sort comparers for listed values and for element collections. Each takes an ascending flag that
 * flips the sign of the final result.
 */
using AlneNex.One.Commons.Extensions;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using System.Collections;
using System.Collections.Generic;

namespace Support;

internal class NameComparer : IComparer, IComparer<object>
{
    private readonly bool isAscending;

    public NameComparer(bool isAscending)
    {
        this.isAscending = isAscending;
    }

    public int Compare(object x, object y)
    {
        var direction = isAscending ? 1 : -1;

        // Null sorts as empty text, so it comes first when ascending. When descending,
        // string.Compare of "A" and "B" is negative, the flip makes it positive, and B is placed
        // first.
        var firstText = x != null ? x.ToString() : "";
        var secondText = y != null ? y.ToString() : "";

        return direction * string.Compare(firstText, secondText);
    }
}

internal partial class ElementsCollectionComparer : IComparer, IComparer<ElementsCollection>
{
    private readonly bool direction;

    public ElementsCollectionComparer(bool direction)
    {
        this.direction = direction;
    }

    public int Compare(object x, object y)
    {
        // Takes both arguments as element collections and then uses the typed comparison.
        return Compare(x as ElementsCollection, y as ElementsCollection);
    }

    public int Compare(ElementsCollection x, ElementsCollection y)
    {
        // Orders by category first; only ties fall back to the sorting value.
        var result = CompareValues(x?.CategoryName, y != null ? y.CategoryName : null);

        if (result == 0)
        {
            result = CompareValues(x?.SortingValue, y != null ? y.SortingValue : null);
        }

        return (direction ? 1 : -1) * result;
    }

    // Numbers compare as numbers, anything else as text; null comes first.
    private static int CompareValues(object x, object y)
    {
        if (x is double a && y is double b)
            return a.CompareTo(b);
        return string.Compare(x?.ToString() ?? "", y?.ToString() ?? "");
    }
}
