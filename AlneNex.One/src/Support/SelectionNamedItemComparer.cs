/*
 * Treats two SelectionNamedItem values as equal when their Name strings match ordinally, and
 * hashes by Name to agree with that.
 */
using System.Collections.Generic;
using AlneNex.One.OneFilter.VisualizeFeature.Models;

namespace Support
{
    internal class SelectionNamedItemComparer : IEqualityComparer<SelectionNamedItem>
    {
        public bool Equals(SelectionNamedItem x, SelectionNamedItem y)
        {
            return string.Equals(x.Name, y.Name);
        }

        public int GetHashCode(SelectionNamedItem obj)
        {
            return obj.Name.GetHashCode();
        }
    }
}
