/*
 * The schedules navigator: the schedules picked in it (in the order they were picked), the
 * request to open one of them from its context menu, and the refresh the list asks of its view.
 */
using System;
using System.Collections.ObjectModel;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.ViewModels
{
    public partial class ItemNavigatorModel
    {
        public ObservableCollection<ICategoryModel> Categories { get; } = new ObservableCollection<ICategoryModel>();

        public event Action<string> ContextMenuClicked;

        public ObservableCollection<ICategoryModel> GetCategoryList() => Categories;

        public void SelectCategory(ICategoryModel category) => category.IsSelected = true;

        public void ResetCategories()
        {
            foreach (var category in Categories) category.IsSelected = false;
            Categories.Clear();
        }

        public void Refresh() => OnPropertyChanged(nameof(Categories));

        public void OpenView(string viewName) => ContextMenuClicked?.Invoke(viewName);
    }

    /// <summary>
    /// The model categories picked in the categories list.
    /// </summary>
    public class CategoriesListModel : Commons.ViewModels.ViewModelBase
    {
        public ObservableCollection<ICategoryModel> ModelCategories { get; } = new ObservableCollection<ICategoryModel>();

        public event Action Updated;

        public void UpdateControls()
        {
            OnPropertyChanged(nameof(ModelCategories));
            Updated?.Invoke();
        }

        public void Reset()
        {
            foreach (var category in ModelCategories) category.IsSelected = false;
            ModelCategories.Clear();
            UpdateControls();
        }
    }
}
