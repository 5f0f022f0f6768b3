/*
 * The model categories tab: the categories of the model with a check box each, the parameters the
 * checked ones offer and those chosen for the export. Checking a category puts it in the chosen
 * list (CategoriesList) and lets the tab's view model offer its parameters.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.ViewModels;

namespace AlneNex.One.SheetLink.UI.Controls
{
    public partial class ModelCategories : UserControl
    {
        public ModelCategories()
        {
            InitializeComponent();
        }

        public CategoriesListModel CategoriesList { get; } = new CategoriesListModel();

        public ObservableCollection<RevitParameter> ParametersList { get; } = new ObservableCollection<RevitParameter>();

        private ModelCategoryModel Model => DataContext as ModelCategoryModel;

        private void OnCategoryClick(object sender, RoutedEventArgs e)
        {
            if (!((sender as FrameworkElement)?.DataContext is ICategoryModel category)) return;
            if (category.IsSelected && !CategoriesList.ModelCategories.Contains(category)) CategoriesList.ModelCategories.Add(category);
            if (!category.IsSelected) CategoriesList.ModelCategories.Remove(category);
            Model?.CategorySelectionChanged();
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
            foreach (var parameter in OfferedBox.SelectedItems.Cast<RevitParameter>().ToList()) Model?.ParametersModel.Select(parameter);
        }

        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            foreach (var parameter in ChosenBox.SelectedItems.Cast<RevitParameter>().ToList()) Model?.ParametersModel.Unselect(parameter);
        }
    }
}
