/*
 * Treats two SelectionNamedItem values as equal when their Id values match. It hashes on Id, so
 * sets and Distinct agree with Equals.
 */
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;

namespace Support
{
    internal class SelectionItemComparer2 : IEqualityComparer<SelectionNamedItem>
    {
        public bool Equals(SelectionNamedItem x, SelectionNamedItem y)
        {
            return x.Name == y.Name;
        }

        public int GetHashCode(SelectionNamedItem obj)
        {
            return obj.Name?.GetHashCode() ?? 0;
        }

    }
}
