/*
 * Shows the edit tab and links the family grid's selected rows to the view model through a
 * selection behaviour added in code. The first Initialize call creates the view model from the
 * document, parent window and this control and makes it the DataContext; later calls reuse it, so
 * state persists across tab switches. ClearCache forwards to that view model and logs any failure.
 * The category-group combo and the grid's cell edits and selection are handed to the view model
 * with the grid they act on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    /// <summary>
    /// Interaction logic for EditWindow.xaml
    /// </summary>
    public partial class EditWindow : UserControl
    {
        public EditWindow()
        {
            InitializeComponent();
            Behaviors.FamilyInfoSelectionBehavior selectionBehavior = new Behaviors.FamilyInfoSelectionBehavior();
            // The binding has no source, so the SelectedItems path resolves against the view model
            // once Initialize sets it as DataContext.
            BindingOperations.SetBinding(selectionBehavior, DataGridSelectionBehavior<FamilyTypeInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
            Interaction.GetBehaviors(familyDataGrid).Add(selectionBehavior);
        }
        //Declarations
        private bool _initialized;
        private EditWindowViewModel _ev;

        //Methods
        public void Initialize(UIDocument uidoc, Window parent)
        {
            LogHelper.Logger.Enter();
            // Guarded so repeated tab selections do not replace the view model and lose its state.
            if (!_initialized)
            {
                _ev = new EditWindowViewModel(uidoc, parent, this);
                DataContext = _ev;
                _initialized = true;
            }
            LogHelper.Logger.Exit();
        }

        
        public void ClearCache()
        {
            {
                try
                {
                    // The view model is null if the edit tab was never opened, in which case there
                    // is nothing to clear.
                    _ev?.ClearCache();
                }
                catch (Exception ex)
                {
                    LogHelper.Logger.Error(ex);
                }
            }
        }


        
        private void filterComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) => _ev?.SelectionValueChanged(familyDataGrid, filterComboBox);

        private void familyDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e) => _ev.DatagridCellEditEnding(familyDataGrid, e);

        private void familyDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) => _ev?.DataGridSelectionChanged(familyDataGrid, e);

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Dropped: Window.GetWindow(this).GetViewModel().InitializeViewModel() and this.NotifyLoaded(); the main window holds no view model and nothing listens for a loaded notice.
        }
    }
}
