/*
 * Treats two selection items as equal when their Name strings match, so hashing collections and
 * Distinct merge same-named items.
 */
using System.Collections.Generic;
using AlneNex.One.SheetGen.Models;

namespace Support;

internal class SelectionItemComparer : IEqualityComparer<SelectionNamedItem>
{
    public SelectionItemComparer()
    {
    }

    public bool Equals(SelectionNamedItem x, SelectionNamedItem y)
    {
        return x.Name == y.Name;
    }

    public int GetHashCode(SelectionNamedItem obj)
    {
        return obj.Name.GetHashCode();
    }
}
