/*
 * Treats categories as equal when their ids have the same numeric value, so Distinct, Except and
 * hashed sets count separate Category objects for one category once.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Collectors;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.Revit.Comparers;

/// <summary>
/// This class is an implementation of IEqualityComparer to compare
/// Two Category based on their ids and can be used in Linq methods
/// like Except and Distinct
/// </summary>
public class CategoryComparer : IEqualityComparer<Category>
{
    #region Methods

    public bool Equals(Category p, Category q)
    {
        // A null on either side is never equal, not even to another null.
        if (ReferenceEquals(p, null) || ReferenceEquals(q, null))
            return false;

        return p.Id.GetValue() == q.Id.GetValue();
    }

    public int GetHashCode(Category obj)
    {
        return obj.Id.GetValue().GetHashCode();
    }

    #endregion
}
