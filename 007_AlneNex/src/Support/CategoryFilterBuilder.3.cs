/*
 * Exposes the builder's category view models through a property that returns the list itself, so
 * callers share and can change its contents.
 */
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;
using System.Collections.Generic;

namespace Support
{
    internal partial class CategoryFilterBuilder
    {

        public List<CategoryViewModel> Categories => categoryList;
    }
}
