/*
 * Treats elements as equal when their ids carry the same numeric value, so set operations match
 * element objects fetched separately for the same model element.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Collectors;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.Revit.Comparers;

/// <summary>
/// This class is an implementation of IEqualityComparer to compare
/// Two Element based on their ids and can be used in Linq methods
/// like Except and Distinct
/// </summary>
public class ElementComparer : IEqualityComparer<Element>
{
    #region Methods

    public bool Equals(Element p, Element q)
    {
        if (ReferenceEquals(p, null) || ReferenceEquals(q, null))
            return false;

        return p.Id.GetValue() == q.Id.GetValue();
    }

    public int GetHashCode(Element obj)
    {
        // Hashes the same value that Equals compares, so equal elements share a bucket; a null obj
        // throws because its Id is read.
        return obj.Id.GetValue().GetHashCode();
    }

    #endregion
}
