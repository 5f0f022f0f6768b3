/*
 * Equates ParameterInfo objects by IdDefinition and hashes the same member. Dictionaries and
 * Distinct therefore treat entries with a matching definition as one.
 */
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;

namespace Support
{
    internal class ParameterIdComparer : IEqualityComparer<ParameterInfo>
    {
        public bool Equals(ParameterInfo x, ParameterInfo y)
        {
            return x.Id == y.Id;
        }

        public int GetHashCode(ParameterInfo obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
