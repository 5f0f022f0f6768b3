/*
 * Orders RepositoryInfo by Description and FamilyTypeInfo by FamilyTypeInfoName. A direction of
 * true keeps the string comparison's order, and false multiplies the result by -1 to reverse it.
 * For example, "A" against "B" gives a negative result, which becomes positive when direction is
 * false, so "B" sorts first. Each class implements both the generic and the non-generic interface,
 * so it also works with APIs that accept only IComparer.
 */
using System.Collections;
using System.Collections.Generic;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
    internal class RepositoryInfoComparer : IComparer, IComparer<RepositoryInfo>
    {
        private readonly bool _direction;

        public RepositoryInfoComparer(bool direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// The non-generic overload casts both arguments, so passing anything other than
        /// RepositoryInfo throws InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            return (_direction ? 1 : -1) * (((RepositoryInfo)x).RepositoryName
                               .CompareTo(((RepositoryInfo)y).RepositoryName));
        }
        public int Compare(RepositoryInfo x, RepositoryInfo y)
        {
            return (_direction ? 1 : -1) * (x.RepositoryName
                               .CompareTo(y.RepositoryName));
        }
    }
    internal class FamilyTypeInfoComparer : IComparer, IComparer<FamilyTypeInfo>
    {
        private readonly bool _direction;

        public FamilyTypeInfoComparer(bool direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// The casts make this overload throw InvalidCastException for anything other than
        /// FamilyTypeInfo.
        /// </summary>
        public int Compare(object x, object y)
        {
            return (_direction ? 1 : -1) * (((FamilyTypeInfo)x).FamilyInfo.Name
                               .CompareTo(((FamilyTypeInfo)y).FamilyInfo.Name));
        }
        public int Compare(FamilyTypeInfo x, FamilyTypeInfo y)
        {
            return (_direction ? 1 : -1) * (x.FamilyInfo.Name
                               .CompareTo(y.FamilyInfo.Name));
        }
    }
}
