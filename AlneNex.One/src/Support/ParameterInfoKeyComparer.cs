/*
 * Treats two ParameterInfo objects as equal when their names match ordinally, ignoring Id; for
 * example, Width with id 5 and Width with id 9 count as one. Name must be non-null for hashing.
 */
using System.Collections.Generic;


namespace Support
{
    internal class ParameterInfoKeyComparer
        : IEqualityComparer<AlneNex.One.OneFilter.Models.ParameterInfo>
    {
        public bool Equals(AlneNex.One.OneFilter.Models.ParameterInfo info1, AlneNex.One.OneFilter.Models.ParameterInfo info2)
        {
            if (string.CompareOrdinal(info1.Name, info2.Name) == 0)
            {
                return true;
            }

            return false;
        } // Equals


        public int GetHashCode(AlneNex.One.OneFilter.Models.ParameterInfo info)
        {
            return info.Name.GetHashCode();
        } // GetHashCode
    } // ParameterInfoKeyComparer
}
