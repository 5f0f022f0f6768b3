/*
 * Code-behind for the shared parameter editor that forwards search text, select-all ticks and
 * type-dropdown changes to the view model. BindViewModel must run before the search box raises
 * events, since ViewModel is null until then. Two flags gate the type dropdown: a key press arms
 * category defaulting in the selection handler, and a left click on the cell arms the type update
 * when the dropdown closes. Each flag is cleared only after its handler acts.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Windows.Controls.Primitives;
using UserControl = System.Windows.Controls.UserControl;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.One.UIBehaviours.Extensions;
using Microsoft.Xaml.Behaviors;
using Support;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    /// <summary>
    /// Interaction logic for SharedParameterEditor.xaml
    /// </summary>
    public partial class SharedParameterEditor : UserControl
    {
        private SharedParameterEditorViewModel ViewModel;

        public SharedParameterEditor()
        {
            InitializeComponent();
            // The grid's highlighted rows reach the view model's SelectedItems, which its batch
            // and menu actions read.
            var selection = new DataGridSelectionBehavior<SharedParameterInfo>();
            System.Windows.Data.BindingOperations.SetBinding(selection, DataGridSelectionBehavior<SharedParameterInfo>.SelectedItemsProperty, new System.Windows.Data.Binding("SelectedItems"));
            Interaction.GetBehaviors(ParameterGrid).Add(selection);
        }

        private void txtFamiliesSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            ViewModel.ApplyTextSearch();
        }

        internal void BindViewModel(SharedParameterEditorViewModel viewModel)
        {
            // DataContext is set too, so bindings and the DataContext-based handlers below reach
            // this same view model.
            this.ViewModel = viewModel;
            this.DataContext = ViewModel;
            ViewModel.InitFromCache();
        }

        private void SelectAllSheets(object sender, RoutedEventArgs e)
        {
            // An indeterminate box has a null IsChecked, and GetValueOrDefault turns that into
            // false, so every row is unticked.
            if (sender is CheckBox chkBox)
                SharedParameterEditorViewModel.SelectAllParameters(this.DataContext as SharedParameterEditorViewModel, chkBox.IsChecked.GetValueOrDefault());
        }

        private void usrCntrlSharedParameter_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the host window's DataContext, not this control's.
            SharedParameterEditorViewModel.SetScrollBarColor(this.FindParent<Window>().DataContext);
            this.ApplyComboBoxHighlights();
        }

        bool ParamTypeIsEditing = false;

        private void paramTypecmBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ParamTypeIsEditing = true;
        }

        private void paramTypecmBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs only for a key-driven change made once the combo box is no longer visible and a
            // grid row is selected.
            if (ParamTypeIsEditing && sender is ComboBox cmbBox &&
                ParameterGrid.SelectedItem is SharedParameterInfo parameterInfo &&
                !cmbBox.IsVisible && cmbBox.SelectedItem is ParameterTypeInfo paramType)
            {
                var ParamTypeInfo = ParameterTypeHelper.LstParameterTypes.FirstOrDefault(p => p.ParameterType == paramType.ParameterType);
                if (ParamTypeInfo?.IsFamily == true)//just for adding the category to control enabled 
                {
                    if (parameterInfo.Category == null)
                    {
                        var cat = CategoryParameter.LstDefaultCategories.FirstOrDefault();
                        parameterInfo.Category = cat;
                        // Builds the key as the name, a dash, then the category name with its
                        // first letter capitalised; for example, name Width and category name
                        // walls give "Width - Walls".
                        parameterInfo.Key = $"{parameterInfo.Name} - " +
                               $"{((BuiltInCategory)parameterInfo.Category.ID).GetName().First().ToString().ToUpper()}" +
                               $"{((BuiltInCategory)parameterInfo.Category.ID).GetName().Remove(0, 1)}";
                    }
                }
                // The flag stays armed until a change passes every check above.
                ParamTypeIsEditing = false;
            }
        }

        bool ParamTypeDropDownClosed = false;

        private void paramTypecmBox_DropDownClosed(object sender, System.EventArgs e)
        {
            // The type is updated only if a left click on the cell came before this close.
            if (ParamTypeDropDownClosed && sender is ComboBox cmb)
            {
                SharedParameterEditorViewModel.UpdateParameterType(
                    this.DataContext as SharedParameterEditorViewModel,
                    cmb);
                ParamTypeDropDownClosed = false;
            }
        }

        private void ParamTypePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGridCell)
                ParamTypeDropDownClosed = true;
        }
    }
}
