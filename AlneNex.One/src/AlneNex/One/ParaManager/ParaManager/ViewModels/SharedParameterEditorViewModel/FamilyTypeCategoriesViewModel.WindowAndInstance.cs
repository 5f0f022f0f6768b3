/*
 * The rest of FamilyTypeCategoriesViewModel: the window it serves, the shared instance the model
 * views pick categories from, the other names of its list and selection event, the tag categories
 * it adds by default, and when OK is possible. Written from its callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.ParaManager.ViewModels.SharedParameterEditorViewModel
{
    public partial class FamilyTypeCategoriesViewModel
    {
        private static FamilyTypeCategoriesViewModel _instance;

        public FamilyTypeCategoriesViewModel(Window window) : this()
        {
            Window = window;
        }

        /// <summary>The categories of the session's document, read once, for the views that need a category without showing the picker.</summary>
        public static FamilyTypeCategoriesViewModel Instance => _instance ??= new FamilyTypeCategoriesViewModel();

        public Window Window { get; set; }

        public List<CategoryInfo> Categories => CategoriesList;

        public event Action<CategoryInfo> OnCategorySelected
        {
            add => FamilyTypeCategorySelected += value;
            remove => FamilyTypeCategorySelected -= value;
        }

        public bool CanProceed(object parameter) => SelectedCategory != null;

        /// <summary>The tag categories, whose types a family type parameter can also name.</summary>
        private static IEnumerable<Category> SelectDefaultCategories(IEnumerable<Category> categories) =>
            categories.Where(a => a.IsTagCategory && a.IsVisibleInUI);
    }

    /// <summary>The family type categories as read once for the session; null until then.</summary>
    internal static class UiRibbonViewModel
    {
        internal static List<CategoryInfo> FamilyTypeCategories { get; set; }
    }
}
