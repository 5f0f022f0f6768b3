/*
 * Code-behind for the panel; it pairs the view with one of two view models, chosen by the control
 * type. The constructor attaches a selection behavior to the elements grid and binds the
 * behavior's SelectedItems to HighlightedCollections, then sets the data context. The All Families
 * check box passes its state to the view model.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Behaviours;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;
using Microsoft.Xaml.Behaviors;
using Support;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Controls
{
    /// <summary>
    /// Interaction logic for SelectionsAndRuleFiltersControl.xaml
    /// </summary>
    public partial class SelectionsAndRuleFiltersControl : UserControl
    {
        #region Constructor

        public SelectionsAndRuleFiltersControl(UIDocument uidoc, ControlType controlType, Window wnd)
        {
            InitializeComponent();
            var lstCollsBehavior = new CollectionsDataGridSelectionBehavior();
            // The binding is given only a path, so HighlightedCollections must exist on the data
            // context the behavior sees.
            BindingExpressionBase beHighlightedCollections = BindingOperations.SetBinding(
                                    lstCollsBehavior,
                                    CollectionsDataGridSelectionBehavior.SelectedItemsProperty,
                                    new Binding("HighlightedCollections"));
            Interaction.GetBehaviors(this.ElementsDataGrid).Add(lstCollsBehavior);

            // A control type other than the two handled here leaves DataContext unset.
            switch (controlType)
            {
                case ControlType.Selections:
                    this.DataContext = new SelectionsViewModel(uidoc, wnd);
                    break;
                case ControlType.RuleFilters:
                    this.DataContext = new RuleFiltersViewModel(uidoc, wnd);
                    break;
            }
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// The main window's Apply on this tab: selects the checked element groups in Revit.
        /// </summary>
        public void Apply() => (DataContext as CommonViewModel)?.Select();

        /// <summary>
        /// The main window's Reset on this tab: clears the lists and collects them again.
        /// </summary>
        public void Reset() => (DataContext as CommonViewModel)?.Reset();
        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Sends the check box state to the view model; the cast only works when the data context
        /// is a CommonViewModel.
        /// </summary>
        private void chkAllFamilies_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                (DataContext as CommonViewModel).SetCollectionsVisibility(cb.IsChecked.Value);
            }
        }

        /// <summary>
        /// The search box filters the elements grid through the view model (its text is
        /// ElementsSearchText).
        /// </summary>
        private void RuleSearchTextBox_TextChanged(object sender, TextChangedEventArgs e) =>
            (DataContext as CommonViewModel)?.SearchTextChanged(RuleSearchTextBox, ElementsDataGrid);

        /// <summary>
        /// WPF raises Loaded again each time the control re-enters the visual tree, so these calls
        /// can run more than once.
        /// </summary>
        private void ctrlVisualize_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }
        #endregion Event Handlers
    }
}
