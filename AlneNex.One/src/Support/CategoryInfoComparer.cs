/*
 * Treats two CategoryInfo objects as equal when their Id values match, using that Id directly as
 * the hash and zero for null.
 */
using System.Collections.Generic;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
    internal class CategoryInfoComparer : EqualityComparer<CategoryInfo>
    {
        public override bool Equals(CategoryInfo x, CategoryInfo y)
        {
            return x.Id == y.Id;
        }

        public override int GetHashCode(CategoryInfo obj)
        {
            if (obj != null)
            {
                return obj.Id;
            }
            return 0;
        }
    }
}
