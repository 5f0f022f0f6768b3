/*
 * Exposes the builder's category view models through a property that returns the list itself, so
 * callers share and can change its contents. The rest of the class (written from its callers):
 * the constructor's last step names each entry after the document's category of that id, and
 * GetCategoriesDictionary hands out the entries that the filter tab keys by id.
 */
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;
using System.Collections.Generic;

namespace Support
{
    internal partial class CategoryFilterBuilder
    {

        public List<CategoryViewModel> Categories => categoryList;

        /// <summary>
        /// The entries, one per category id (the filter tab keys its dictionary by that id).
        /// </summary>
        public IEnumerable<CategoryViewModel> GetCategoriesDictionary() => categoryList;

        /// <summary>
        /// Gives each entry the name of the document's category with its id; an id the document
        /// has no category for (such as -1, elements without one) keeps no name.
        /// </summary>
        private void SetNames(List<CategoryViewModel> categories)
        {
            foreach (var category in categories)
                category.Name = Autodesk.Revit.DB.Category.GetCategory(revitDocument, new Autodesk.Revit.DB.ElementId(category.CategoryId))?.Name;
        }
    }
}
