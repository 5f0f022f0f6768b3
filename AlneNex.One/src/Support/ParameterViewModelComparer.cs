/*
 * Matches ParameterViewModel instances by their parameter's definition: the names must match and then
 * the definitions' Equals decides; a null on either side gives false.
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

            if (string.Equals(p.ParamDefiniton.Name, q.ParamDefiniton.Name))
            {
                return p.ParamDefiniton.Equals(q.ParamDefiniton);
            }

            return false;
        }

        public int GetHashCode(ParameterViewModel obj)
        {
            // Hashes the definition, so items counted equal also share the definition's hash.
            return obj.ParamDefiniton.GetHashCode();
        }
    }
}
