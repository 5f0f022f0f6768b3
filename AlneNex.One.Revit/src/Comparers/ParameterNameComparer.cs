/*
 * Matches parameters by their definition name, so Except or Distinct can pair parameters that
 * share a name, whatever their ids.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Extensions;

namespace AlneNex.One.Revit.Comparers;

/// <summary>
/// This class is an implementation of IEqualityComparer to compare
/// Two Parameter based on their Names and can be used in Linq methods
/// like Except and Distinct
/// </summary>
public class ParameterNameComparer : IEqualityComparer<Parameter>
{
    #region Methods

    public bool Equals(Parameter p, Parameter q)
    {
        if (ReferenceEquals(p, null) || ReferenceEquals(q, null))
        {
            return false;
        }

        return p.Definition.Name.Compare(q.Definition.Name);
    }

    public int GetHashCode(Parameter obj)
    {
        // Equal names give equal hashes, so matching parameters land in one bucket; obj and its
        // Definition must not be null.
        return obj.Definition.Name.GetHashCode();
    }

    #endregion
}
