/*
 * Treats two ParameterInfo objects as equal only when both the ordinal name and Id match, so Width
 * with id 5 and Width with id 9 stay distinct. The hash XORs both parts, so equal objects always
 * hash alike.
 */
using System.Collections.Generic;


namespace Support
{
    internal class ParameterInfoFullComparer
        : IEqualityComparer<AlneNex.One.OneFilter.Models.ParameterInfo>
    {
        public bool Equals(AlneNex.One.OneFilter.Models.ParameterInfo info1, AlneNex.One.OneFilter.Models.ParameterInfo info2)
        {
            if (string.CompareOrdinal(info1.Name, info2.Name) == 0
                && info1.Id == info2.Id)
            {
                return true;
            }

            return false;
        } // Equals

        public int GetHashCode(AlneNex.One.OneFilter.Models.ParameterInfo info)
        {
            return info.Name.GetHashCode()
                 ^ info.Id.GetHashCode();
        } // GetHashCode
    } // ParameterInfoFullComparer
}
