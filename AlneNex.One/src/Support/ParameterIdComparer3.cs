/*
 * Treats two parameters as equal when their ids hold the same value, so hash sets and Distinct
 * keep one parameter per id; the hash uses that same value, so equality and hashing stay
 * consistent.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    internal class ParameterIdComparer3
        : IEqualityComparer<Parameter>
    {
        public bool Equals(Parameter rp1, Parameter rp2)
        {
            if (rp1.Id.Value == rp2.Id.Value)
            {
                return true;
            }

            return false;
        } // Equals


        public int GetHashCode(Parameter rp)
        {
            var id = rp.Id.Value;
            return id.GetHashCode();
        } // GetHashCode
    } // ParameterIdComparer3
}
