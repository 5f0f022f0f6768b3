/*
 * The rest of the category picker: the other names its callers read the chosen category by.
 */
using System.Collections.Generic;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.ParaManager.UI.Windows
{
    public partial class FamilyTypeCategoriesWindow
    {
        public CategoryInfo Categories => SelectedCategory;

        public CategoryInfo Cats => SelectedCategory;

        public CategoryInfo GetSelectedCategory() => SelectedCategory;

        /// <summary>The chosen category as the shared parameter editor takes it.</summary>
        public List<object> SelectedItems => SelectedCategory == null
            ? new List<object>()
            : new List<object> { new BuiltInCategoryItem(SelectedCategory.BuiltInCategory) };
    }
}
