/*
 * Treats two categories as one when their names match (written from the element collector that
 * groups a model's elements by category with it).
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ParameterFilter.Models.Categories
{
    internal class CategoryNameComparer : IEqualityComparer<Category>
    {
        private static readonly CategoryNameComparer _instance = new CategoryNameComparer();

        internal static CategoryNameComparer GetInstance() => _instance;

        public bool Equals(Category x, Category y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null) return false;
            return string.Equals(x.Name, y.Name, StringComparison.Ordinal);
        }

        public int GetHashCode(Category obj) => obj?.Name?.GetHashCode() ?? 0;
    }
}
