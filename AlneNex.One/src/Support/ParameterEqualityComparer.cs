/*
 * Compares Revit parameters with IsSameAs and hashes them by definition name; a null on either
 * side, even on both, counts as unequal.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;

namespace Support
{
    internal class ParameterEqualityComparer : IEqualityComparer<Parameter>
    {
        public bool Equals(Parameter p, Parameter q)
        {
            if (p == null || q == null)
            {
                return false;
            }

            return p.IsSameAs(q);
        }

        public int GetHashCode(Parameter obj)
        {
            return obj.Definition.Name.GetHashCode();
        }
    }
}
