/*
 * Backs a dialog where the user searches for and picks a category. The constructor reuses
 * UiRibbonViewModel.FamilyTypeCategories when that is set. Otherwise it builds the list from
 * document categories in several passes, removes a fixed set of ids, adds named and session
 * categories, and sorts everything by DisplayName. A filter on the default collection view hides
 * items that don't contain SearchText, and OnSearchTextChanged refreshes it. The OK command raises
 * FamilyTypeCategorySelected with the selection and closes the dialog as accepted.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.ParaManager.ParaManager.ViewModels.SharedParameterEditorViewModel
{
    public partial class FamilyTypeCategoriesViewModel : AlneNex.One.Commons.ViewModels.ViewModelBase
    {
        private string searchText;
        private List<CategoryInfo> categoriesList;
        private CategoryInfo selectedCategory;

        public FamilyTypeCategoriesViewModel()
        {
            CategoriesList = new List<CategoryInfo>();
            if (UiRibbonViewModel.FamilyTypeCategories == null)
            {
                // Cast is lazy, so each query below enumerates the settings categories again.
                var categories = Support.SessionState.Doc.Settings.Categories.Cast<Category>();

                // The name ordering here is lost once the final DisplayName sort runs.
                var orderdCategories = categories.Where(a => a.AllowsBoundParameters).OrderBy(a => a.Name).ToList();
                var familyCategories = categories.Where(a => a.IsVisibleInUI && a.CanAddSubcategory && a.CategoryType != CategoryType.Annotation && a.CategoryType != CategoryType.AnalyticalModel);
                var changedCategories = SelectDefaultCategories(categories);

                CategoriesList.AddRange(orderdCategories.Select(a => new CategoryInfo()
                {
                    Name = a.Name,
                    Id = a.Id.IntegerValue,
                    IsCollapsed = false,
                }));

                CategoriesList.AddRange(familyCategories.Select(a => new CategoryInfo()
                {
                    Name = a.Name,
                    Id = a.Id.IntegerValue,
                    IsCollapsed = false,
                }));

                CategoriesList.AddRange(changedCategories.Select(a => new CategoryInfo()
                {
                    Name = a.Name,
                    Id = a.Id.IntegerValue,
                    IsCollapsed = false,
                }));

                // The removal runs after the first three passes but before the named and extra
                // categories are added. So those later entries stay even if their ids are in the
                // removal list.
                SetFilterAbleCategories();
                updateProjectCategories(categories);
                CategoriesList.Add(SessionState.ExtraCategory);

                // This makes a new list instance. The default view must be taken from this final
                // list, because views are kept per collection instance.
                CategoriesList = CategoriesList.OrderBy(a => a.DisplayName).ToList();
            }
            else
            {
                // ToList copies the cached categories, so changes to CategoriesList don't touch
                // the cache.
                CategoriesList = UiRibbonViewModel.FamilyTypeCategories.ToList();
            }
            var view = CollectionViewSource.GetDefaultView(CategoriesList);
            // Any other binding to this same list instance shares this filter.
            view.Filter += new Predicate<object>(FilterFamilyProject);
            // This is null when the list is empty.
            SelectedCategory = CategoriesList.FirstOrDefault();
        }

        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                // The setter does not refresh the view; OnSearchTextChanged does that.
                OnPropertyChanged(() => SearchText);
            }
        }

        public event Action<CategoryInfo> FamilyTypeCategorySelected;

        /// <summary>
        /// Items that are not CategoryInfo are hidden, and an empty search shows everything.
        /// Contains is case-sensitive: "Wall" matches "Walls" but "wall" does not.
        /// </summary>
        private bool FilterFamilyProject(object item)
        {
            var category = item as CategoryInfo;

            if (category == null) return false;

            if (!System.String.IsNullOrEmpty(SearchText))
            {
                return category.DisplayName.Contains(SearchText);
            }

            return true;
        }

        [BindableMethod(nameof(OnSearchTextChanged))]
        public void OnSearchTextChanged()
        {
            if (CategoriesList != null)
            {
                // GetDefaultView returns the same filtered view made in the constructor, so
                // Refresh re-runs FilterFamilyProject on every item.
                CollectionViewSource.GetDefaultView(CategoriesList).Refresh();
            }

        }

        private void updateProjectCategories(IEnumerable<Category> originalCategories)
        {
            // These names must equal Category.Name exactly. A name with no matching category is
            // skipped.
            List<string> listOfChangedCategories = new List<string>(){
                "Balusters",
                "Boundary Conditions",
                "Brace in Plan View Symbols",
                "Connection Symbols",
                "Generic Annotations",
                "Keynote Tags",
                "Layout Path Base -Pipings",
                "Layout Path Bases",
                "Rebar Shape",
                "Rise Drop Symbols",
                "Supports",
                "Wire Tick Marks"
            };

            var FamilyTypeCategories = new List<Category>();

            foreach (var item in listOfChangedCategories)
            {
                // Only the first category with the name is taken.
                var category = originalCategories.FirstOrDefault(a => a.Name == item);

                if (category != null)
                {
                    FamilyTypeCategories.Add(category);
                }
            }

            CategoriesList.AddRange(FamilyTypeCategories.Select(a => new CategoryInfo()
            {
                Name = a.Name,
                Id = a.Id.IntegerValue,
                IsCollapsed = false,
            }));
        }
        private void SetFilterAbleCategories()
        {
            // Each value is compared with CategoryInfo.Id, which comes from Id.IntegerValue. Every
            // entry with a matching id is removed, whichever pass added it.
            var list = new List<int>() { -2008130, -2000038, -2008132, -2000171, -2008000, -2008123, -2008124, -2008160, -2001390, -2008020, -2008050, -2000032, -2001391, (int)BuiltInCategory.OST_GenericModel, -2000051, -2008212, -2008193, -2008203, -2008208, -2000269, -2008122, -2008161, -2008044, -2000180, -2001393, -2000035, -2000996, -2001392, -2000120, -2009003, -2001327, -2009017, -2009016, -2009000, -2001340, -2000181, -2000011, -2008039 };

            foreach (var id in list)
            {
                CategoriesList.RemoveAll(a => a.Id == id);
            }



        }

        public AlneNex.One.Commons.Models.CommandBase OkCommand
        {
            // Each read creates a new RelayCommand, guarded by CanProceed.
            get { return new AlneNex.One.Commons.Models.CommandBase(Execute, CanProceed); }
        }

        /// <summary>
        /// The event gets the current selection, which may be null. Only after that is the dialog
        /// result set and the window brought to the top.
        /// </summary>
        public new void Execute()
        {
            if (FamilyTypeCategorySelected != null)
            {
                FamilyTypeCategorySelected(SelectedCategory);
            }
            
            Window.DialogResult = true;
            Window?.Activate();
        }



        #region Model Categories
        /// <summary>
        /// Categories of family types from Revit Document
        /// </summary>
        public List<CategoryInfo> CategoriesList { get => categoriesList; set => categoriesList = value; }

        /// <summary>
        /// This raises no change notification, so setting it from code does not update bound
        /// controls.
        /// </summary>
        public CategoryInfo SelectedCategory { get => selectedCategory; set => selectedCategory = value; }

        #endregion
    }
}
