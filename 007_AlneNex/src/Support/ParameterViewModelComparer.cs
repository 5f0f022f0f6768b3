/*
 * Matches ParameterViewModel instances by Parameter: the names must match and then
 * Parameter.Equals decides; a null on either side gives false.
 */
using System.Collections.Generic;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;

namespace Support
{
    internal class ParameterViewModelComparer : IEqualityComparer<ParameterViewModel>
    {
        public bool Equals(ParameterViewModel p, ParameterViewModel q)
        {
            if (p is null || q is null)
            {
                return false;
            }

            if (string.Equals(p.Parameter.Name, q.Parameter.Name))
            {
                return p.Parameter.Equals(q.Parameter);
            }

            return false;
        }

        public int GetHashCode(ParameterViewModel obj)
        {
            // Hashes the whole Parameter, so items counted equal must also share
            // Parameter.GetHashCode.
            return obj.Parameter.GetHashCode();
        }
    }
}
