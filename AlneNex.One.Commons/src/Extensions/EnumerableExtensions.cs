using System.Collections.Generic;

namespace AlneNex.One.Commons.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns true if both sequences contain the same distinct elements,
        /// regardless of their order.
        /// </summary>
        public static bool SetEquals<T>(this IEnumerable<T> source, IEnumerable<T> other, IEqualityComparer<T> comparer = null)
        {
            if (source == other) return true;
            if (source == null || other == null) return false;
            if (comparer == null) comparer = EqualityComparer<T>.Default;

            var hashSet = new HashSet<T>(source, comparer);            
            return hashSet.SetEquals(other);
        }
    }

}
