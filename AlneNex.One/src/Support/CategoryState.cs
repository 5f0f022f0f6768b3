/*
 * Holds four predicates that recognize a CategoryCollection by its name. Each reads the name
 * through CategoryCollectionNameReader.GetName and tests it with Singleton258.IsPropertyNamed
 * against one fixed English label: Project Information, Object Styles, Line Styles or Families.
 * Every predicate sits beside a static Func slot of the same type.
 */
using System;
using AlneNex.One.SheetLink.Models;

namespace Support;

internal static class CategoryState
{
    [Serializable]
    internal sealed class CategoryFilters
    {
        public static Func<CategoryCollection, bool> IsProjectInformationCategory;

        public static Func<CategoryCollection, bool> IsObjectStylesCategory;

        public static Func<CategoryCollection, bool> IsLineStylesCategory;

        public static Func<CategoryCollection, bool> IsFamiliesCategory;

        public static readonly CategoryFilters DefaultCategoryFilters = SheetSlot164.CreateCategoryFilters();

        internal bool IsProjectInformation(CategoryCollection a)
        {
            return Singleton258.IsPropertyNamed(CategoryCollectionNameReader.GetName(a), "Project Information");
        }

        internal bool IsObjectStyles(CategoryCollection a)
        {
            return Singleton258.IsPropertyNamed(CategoryCollectionNameReader.GetName(a), "Object Styles");
        }

        internal bool IsLineStyles(CategoryCollection a)
        {
            return Singleton258.IsPropertyNamed(CategoryCollectionNameReader.GetName(a), "Line Styles");
        }

        internal bool IsFamilies(CategoryCollection a)
        {
            return Singleton258.IsPropertyNamed(CategoryCollectionNameReader.GetName(a), "Families");
        }
    }
}
