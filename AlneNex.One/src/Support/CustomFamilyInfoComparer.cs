/*
 * Treats two CustomFamilyInfo objects as equal when their Name strings match exactly, hashing by
 * the Name's own string hash so equal names always share a hash; null hashes to zero.
 */
using System.Collections.Generic;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
    internal class CustomFamilyInfoComparer : EqualityComparer<CustomFamilyInfo>
    {
        public override bool Equals(CustomFamilyInfo x, CustomFamilyInfo y)
        {
            return x.Name == y.Name;
        }

        public override int GetHashCode(CustomFamilyInfo obj)
        {
            if (obj != null)
            {
                return obj.Name.GetHashCode();
            }
            return 0;
        }
    }
}
