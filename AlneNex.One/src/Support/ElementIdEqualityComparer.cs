/*
 * Compares Revit ElementIds by their numeric Value, so separate ElementId objects for one element
 * match in sets and dictionaries. Two nulls are equal, and null hashes to 0.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Support;

internal sealed class ElementIdEqualityComparer : IEqualityComparer<ElementId>
{
    public bool Equals(ElementId x, ElementId y)
    {
        long? xId = x == null ? null : x.Value;
        long? yId = y == null ? null : y.Value;

        return xId == yId;
    }

    public int GetHashCode(ElementId obj)
    {
        if (obj == null)
            return 0;

        var id = obj.Value;
        return id.GetHashCode();
    }
}
