/*
 * Treats parameters as equal when their ids share a numeric value, so set operations can match
 * separate Parameter objects that carry the same id.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Collectors;
using AlneNex.One.Revit.Extensions;

namespace App.SectionBox.Helpers;

/// <summary>
/// This class is an implementation of IEqualityComparer to compare
/// Two Parameter based on their ids and can be used in Linq methods
/// like Except and Distinct
/// </summary>
internal class ParameterIdComparer : IEqualityComparer<Parameter>
{
    #region Methods

    public bool Equals(Parameter p, Parameter q)
    {
        // A null on either side is never equal.
        if (ReferenceEquals(p, null) || ReferenceEquals(q, null))
            return false;

        return p.Id.GetValue() == q.Id.GetValue();
    }

    public int GetHashCode(Parameter obj)
    {
        return obj.Id.GetHashCode();
    }

    #endregion
}
