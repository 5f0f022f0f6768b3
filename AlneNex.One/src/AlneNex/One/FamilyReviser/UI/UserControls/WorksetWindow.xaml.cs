/*
 * Hosts the workset tab: the constructor attaches selection behaviours to both grids, and
 * Initialize must run once, with the document and parent window, before any handler runs, because
 * every handler goes through the view model or data reader it creates. Buttons and the select-all
 * header pass their work to that view model. The new-workset button hands a delegate along with
 * the host's Worksets command; the delegate reconciles the cached workset list with the document's
 * worksets and moves rows whose workset has gone. A per-row combo choice made from the keyboard is
 * copied to every row. Sorting on a name column goes through a custom comparer. A rule name edited
 * in the rule grid is checked by the view model.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using Support;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    /// <summary>
    /// Interaction logic for WorksetWindow.xaml
    /// </summary>
    public partial class WorksetWindow : UserControl
    {
        /// <summary>
        /// Guards Initialize, so later calls keep the first document, parent and view model.
        /// </summary>
        bool _isInitialized;
        private Window _wpfParent;
        private WorkSetViewModel _workSetViewModel;
        private RevitDataReader _revitDataReader;

        private UIDocument _uidoc;

        public WorksetWindow()
        {
            // Must run first, because ruleDataGrid and worksetFamilyDataGrid stay null until the
            // XAML is loaded.
            InitializeComponent();

            // Add collection binding manually because windows have so many eventes
            // Update property in ram
            // Because we add bindig for selected items in xaml project slow down
            var ruleSelectionBehavior = new DataGridSelectionBehavior<Rule>();
            // The binding names no source, so SelectedRules resolves only once Initialize sets the
            // view model as DataContext.
            BindingOperations.SetBinding(
                ruleSelectionBehavior,
                DataGridSelectionBehavior<Rule>.SelectedItemsProperty,
                new Binding(nameof(WorkSetViewModel.SelectedRules))
            );
            Interaction.GetBehaviors(ruleDataGrid).Add(ruleSelectionBehavior);

            var familySelectionBehavior = new DataGridSelectionBehavior<FamilyTypeInfo>();
            BindingOperations.SetBinding(
                familySelectionBehavior,
                DataGridSelectionBehavior<FamilyTypeInfo>.SelectedItemsProperty,
                new Binding(nameof(WorkSetViewModel.SelectedItems))
            );
            Interaction.GetBehaviors(worksetFamilyDataGrid).Add(familySelectionBehavior);
        }

        /// <summary>
        /// Calls after the first are ignored, even with a different document.
        /// </summary>
        public void Initialize(UIDocument uidoc, Window parent)
        {
            if (!_isInitialized)
            {
                _wpfParent = parent;
                _revitDataReader = new RevitDataReader(uidoc.Document);
                _workSetViewModel = new WorkSetViewModel(uidoc, _wpfParent, this);
                worksetSelector.DataContext = _workSetViewModel;
                DataContext = _workSetViewModel;
                _isInitialized = true;
                _uidoc = uidoc;
            }
        }

        private void btnNewWorksetClick(object sender, RoutedEventArgs e)
        {
            // The delegate syncs WpfCacheScribe's workset list in place, rather than rebuilding
            // it, and then repairs the grid rows.
            PostableCommandExternalEventInfo.Raise(PostableCommand.Worksets, delegate
            {
                var newWorksets = _revitDataReader.GetWorksets(false);
                // Matching is by integer Id, so if the cache holds ids 1, 2 and 3 and the document
                // returns 1 and 3, the workset with id 2 is marked for removal.
                var worksetsForRemoval = WorksetInfo.Worksets
                    .Where(item => !newWorksets.Any(s => s.Id == item.Id))
                    .ToList();
                WorksetInfo.Worksets.RemoveAll(worksetsForRemoval.Contains);
                foreach (var workset in newWorksets)
                {
                    // A matching cache entry is updated field by field instead of being replaced,
                    // so anything holding that object sees the new name and state.
                    var itemInList = WorksetInfo.Worksets.FirstOrDefault(i => i.Id == workset.Id);

                    if (itemInList != null)
                    {
                        itemInList.Id = workset.Id;
                        itemInList.Name = workset.Name;
                        itemInList.OwnerUser = workset.OwnerUser;
                        itemInList.IsDefaultWorkset = workset.IsDefaultWorkset;
                        itemInList.IsEditable = workset.IsEditable;
                        itemInList.IsOpen = workset.IsOpen;
                    }
                    else
                    {
                        WorksetInfo.Worksets.Add(workset);
                    }
                }

                // Rows whose current Workset is one of the removed objects fall back to the first
                // entry of their own Worksets list, or to null if that list is empty.
                var lstFaimlyInfo4BindingGrid = worksetFamilyDataGrid.ItemsSource.Cast<FamilyTypeInfo>()
                    .Where(item => worksetsForRemoval.Contains(item.Workset))
                    .ToList();
                lstFaimlyInfo4BindingGrid.ForEach(item => item.Workset = item.Worksets.FirstOrDefault());
                // Runs after the rows are reassigned, so it sees the updated workset on each row.
                _workSetViewModel.ApplyNewRule();
            });
        }

        // Dropped: CustomMessage_Closed (CloseCurrentMessage, WpfCacheScribe.BackupWorkSetChanges); nothing raises it and no message or backup cache exists in the code base.
        /// <summary>
        /// SelectionChanged bubbles up from the cell combos, so only a ComboBox source is handled
        /// here.
        /// </summary>
        private void cmbWsChooseWorkset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource is ComboBox cmb)
            {
                var selectedWs = cmb.SelectedItem as WorksetInfo;
                if (selectedWs is not null && worksetFamilyDataGrid.Items.Count != 0)
                {
                    // Only a combo with keyboard focus spreads its choice; the Workset changes
                    // this loop makes on other rows reach unfocused combos and stop there instead
                    // of cascading.
                    if (cmb.IsKeyboardFocused)
                    {
                        worksetFamilyDataGrid.Items.Cast<FamilyTypeInfo>().ToList()
                        .ForEach(
                            item =>
                            {
                                // Matching is by integer Id against each row's own list, so a row
                                // without that workset is set to null.
                                item.Workset = item.Worksets.FirstOrDefault(p => p.Id == selectedWs.Id);
                                _workSetViewModel.AddToCache(item);
                            }
                        );
                    }
                }
                // Marking the event handled keeps it from bubbling on to worksetFamilyDataGrid.
                e.Handled = true;
            }
        }

        private void chkRuleSelectAllChecked(object sender, RoutedEventArgs e)
        {
            _workSetViewModel.RulesAllChecked(ruleDataGrid);
        }

        private void chkRuleSelectAllUnChecked(object sender, RoutedEventArgs e)
        {
            _workSetViewModel.RulesAllUnChecked(ruleDataGrid);
        }

        private void dgRules_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            _workSetViewModel.DatagridCellEditEnding(sender, e);
        }

        private void dgWorkSetFamily_Sorting(object sender, DataGridSortingEventArgs e)
        {
            var item = CollectionViewSource.GetDefaultView(worksetFamilyDataGrid.ItemsSource) as ListCollectionView;
            // Only text columns whose sort path ends in ".Name" are taken over; other columns keep
            // the DataGrid's default sorting.
            if (e.Column?.SortMemberPath is { } text && e.Column is DataGridTextColumn && text.EndsWith(".Name"))
            {
                // A column that is unsorted (null) or descending becomes ascending, and an
                // ascending one becomes descending, so repeated clicks toggle.
                if (e.Column.SortDirection != ListSortDirection.Ascending)
                {
                    item.CustomSort = new FamilyTypeInfoComparer(true);
                    e.Column.SortDirection = ListSortDirection.Ascending;
                }
                else
                {
                    item.CustomSort = new FamilyTypeInfoComparer(false);
                    e.Column.SortDirection = ListSortDirection.Descending;
                }
                // Marking the event handled stops the DataGrid from adding its own sort
                // descriptions over CustomSort.
                e.Handled = true;
            }
        }
        private void btnRefreshClick(object sender, RoutedEventArgs e)
        {
            _workSetViewModel.ReinitializeWorksets();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Dropped: Window.GetWindow(this).GetViewModel().InitializeViewModel() and this.NotifyLoaded(); the main window holds no view model and nothing listens for a loaded notice.
        }
    }
}
