/*
 * Sorts strings ascending when built with true and descending with false by flipping the sign of
 * the culture-aware string.Compare. For example, comparing "a" with "b" gives a negative result,
 * which false turns positive.
 */
using System.Collections.Generic;

namespace Support
{
    internal class DirectionalStringComparer
        : IComparer<string>
    {
        #region Fields
        private readonly bool _direction;
        #endregion

        public DirectionalStringComparer(bool direction)
        {
            _direction = direction;
        } // DirectionalStringComparer

        public int Compare(string x, string y)
        {
            var direction = _direction ? 1 : -1;

            return direction * string.Compare(x, y);
        } // Compare
    }
}
