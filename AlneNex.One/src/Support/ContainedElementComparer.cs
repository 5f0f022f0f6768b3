/*
 * Treats contained elements as equal when their IdValue matches, so sets and Distinct collapse
 * entries that share an id. A null on either side is never equal, even to another null.
 */
using AlneNex.One.OneFilter.ContainsFeature.Models;
using System.Collections.Generic;

namespace Support
{
    internal class ContainedElementComparer : IEqualityComparer<ContainedElement>
    {
        public ContainedElementComparer() { }

        public bool Equals(ContainedElement first, ContainedElement second)
        {
            if (first == null || second == null)
                return false;
            return first.ElementId == second.ElementId;
        }

        public int GetHashCode(ContainedElement obj)
        {
            long id = obj.ElementId;
            return id.GetHashCode();
        }
    }
}
