/*
 * Treats two Revit parameters as equal when their element id values match, and hashes that same
 * long value.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Support;

internal class ParameterIdComparer2 : IEqualityComparer<Parameter>
{
    public bool Equals(Parameter rp1, Parameter rp2)
    {
        return rp1.Id.Value == rp2.Id.Value;
    }

    public int GetHashCode(Parameter rp)
    {
        var idValue = rp.Id.Value;
        return idValue.GetHashCode();
    }
}
