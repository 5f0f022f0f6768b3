/*
 * Shows a category picker whose view model reports each choice through an event, and copies every
 * reported category into SelectedCategory. On closing it makes sure a value exists by falling back
 * to the first listed category.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.ParaManager.ViewModels.SharedParameterEditorViewModel;
using AlneNex.One.ParaManager.Models;


namespace AlneNex.One.ParaManager.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for FamilyTypeCategoriesWindow.xaml
    /// </summary>
    public partial class FamilyTypeCategoriesWindow : AlneNexWindow
    {
        readonly FamilyTypeCategoriesViewModel _viewModel;
        private CategoryInfo _category;
        /// <summary>
        /// Read after the window closes; it is set only through OnCategorySelected, either from the
        /// view model's event or from the closing handler.
        /// </summary>
        public CategoryInfo SelectedCategory
        {
            get => _category;
            private set => _category = value;
        }

        public FamilyTypeCategoriesWindow()
        {
            // The view model is assigned to DataContext before InitializeComponent, so the XAML
            // bindings find it when the markup loads.
            DataContext = _viewModel = new FamilyTypeCategoriesViewModel(this);

            InitializeComponent();
            _viewModel.OnCategorySelected += OnCategorySelected;
        }
        private void OnCategorySelected(CategoryInfo obj)
        {
            SelectedCategory = obj;
        }

        private void FamilyTypeCategories_Closing(object sender, CancelEventArgs e)
        {
            // Categories must hold at least one item here, since First throws on an empty
            // sequence; the fallback is written back so the view model and window agree.
            if (_viewModel.SelectedCategory == null)
            {
                _viewModel.SelectedCategory = _viewModel.Categories.First();
            }
            OnCategorySelected(_viewModel.SelectedCategory);

        }

       
    }
}
