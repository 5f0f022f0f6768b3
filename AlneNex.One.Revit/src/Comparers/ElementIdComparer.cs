/*
 * Compares element ids by numeric value instead of by object, so two ElementId instances for the
 * same element match in Distinct, Except and hashed sets.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Collectors;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.Revit.Comparers;

/// <summary>
/// This class is an implementation of IEqualityComparer to compare
/// Two Element id and can be used in Linq methods
/// like Except and Distinct
/// </summary>
public class ElementIdComparer : IEqualityComparer<ElementId>
{
    #region Methods

    public bool Equals(ElementId p, ElementId q)
    {
        // Either argument being null gives false, including two nulls.
        if (p == null || q == null)
            return false;

        return p.GetValue() == q.GetValue();
    }

    public int GetHashCode(ElementId obj)
    {
        return obj.GetValue().GetHashCode();
    }

    #endregion
}
