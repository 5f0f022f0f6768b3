/*
 * Keeps one shared search state for the sheet tabs: the search text, the sheet-set choices read
 * from the open Revit document, and the view model and tab collection passed in through two
 * attached properties. The change callbacks of those properties store the values in a singleton
 * that is built on first use. RefreshDataGrids uses that singleton to push the current view
 * model's filter and search text into every tab's grid. Before each refresh it commits any pending
 * row edit, because WPF throws if a collection view is refreshed during an edit or add
 * transaction. ViewSetClicked keeps the two leading entries in step with the real sets and then
 * refreshes.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models;
using Support;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.Services
{
    public class SheetsSearchService : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Static and outside the singleton, so it survives Dispose and the next instance starts
        /// with the same view model.
        /// </summary>
        static IContainingSearchableDataGrid _currentVM = null;

        private string _searchText;
        private bool _showExistingSheets;
        private ObservableCollection<ViewSheetSetInfo> _viewSets;

        /// <summary>
        /// Set only by the TabItemCollection attached property callback, so it stays null until
        /// some element sets that property.
        /// </summary>
        private ItemCollection _tabItems;

        private static SheetsSearchService _instance;

        private static Logger Log => GeneralFunction.GetService<ICustomLogger>() as Logger;

        /// <summary>
        /// Reads every ViewSheetSet of the open document once and sorts them by name. It then puts
        /// two entries with no set in front: index 0 is the bold summary entry, whose label
        /// ViewSetClicked rewrites, and index 1 is the none entry. ViewSetClicked finds both
        /// entries by position, so nothing may be inserted before them.
        /// </summary>
        private SheetsSearchService()
        {
            var allViewSheetSets = ViewCacheFilters.GetElements<ViewSheetSet>(Data.DocumentAccessProvider.Instance.CurrentDocument);
            var viewSetsList = new List<ViewSheetSetInfo>(allViewSheetSets.Select(a => new ViewSheetSetInfo(a.Name, a)));
            viewSetsList = viewSetsList.OrderBy(a => a.Name).ToList();
            viewSetsList.Insert(0, new ViewSheetSetInfo(Labels.AllSheetSets, (ViewSheetSet)null)
            {
                IsChecked = false,
                IsBold = true,
            });
            viewSetsList.Insert(1, new ViewSheetSetInfo(Resources.NoneSheetSetProperty, (ViewSheetSet)null)
            {
                IsChecked = false,
            });

            ViewSets = new ObservableCollection<ViewSheetSetInfo>(viewSetsList);
        }

        /// <summary>
        /// Built on first access, so the document must already be reachable through
        /// DocumentAccessProvider. After Dispose, the next access reads the sheet sets again.
        /// </summary>
        public static SheetsSearchService Instance
        {
            get
            {
                _instance ??= new SheetsSearchService();
                return _instance;
            }
        }

        /// <summary>
        /// Whatever element sets this attached property, the callback forwards the value to the
        /// singleton.
        /// </summary>
        public static readonly DependencyProperty CurrentViewModelProperty =
        DependencyProperty.RegisterAttached(nameof(CurrentViewModel), typeof(IContainingSearchableDataGrid), typeof(SheetsSearchService), new PropertyMetadata(null, PropertyChangedCallback));

        public static readonly DependencyProperty TabItemCollectionProperty =
            DependencyProperty.RegisterAttached("TabItemCollection", typeof(ItemCollection), typeof(SheetsSearchService), new PropertyMetadata(null, GettingTabItemChangedCallback));

        public IContainingSearchableDataGrid CurrentViewModel
        {
            get => _currentVM;
            // Null is ignored, so clearing the attached property keeps the previous view model and
            // raises no change.
            set
            {

                if (value is not null)
                {
                    _currentVM = value;
                    OnPropertyChanged(() => CurrentViewModel, nameof(CurrentViewModel));
                }
            }
        }

        public string SearchText
        {
            get => _searchText; set
            {

                _searchText = value;
                OnPropertyChanged(() => SearchText, nameof(SearchText));
            }
        }

        public bool ShowExistingSheets
        {
            get => _showExistingSheets; set
            {

                _showExistingSheets = value;
                OnPropertyChanged(() => ShowExistingSheets, nameof(ShowExistingSheets));
            }
        }

        public ObservableCollection<ViewSheetSetInfo> ViewSets
        {
            get => _viewSets; set
            {

                _viewSets = value;
                OnPropertyChanged(() => ViewSets, nameof(ViewSets));
            }
        }

        public ItemCollection TabItems { get => _tabItems; private set => _tabItems = value; }

        /// <summary>
        /// For each tab whose content's DataContext is a searchable view model with a SheetsView, this
        /// commits pending edits, applies CurrentViewModel's SearchTextFilter, copies the search
        /// text (null becomes empty) and refreshes. The same filter delegate goes to every tab, and
        /// nothing is refreshed while CurrentViewModel is null. A failure on one tab is logged with
        /// its state and the loop goes on.
        /// </summary>
        public void RefreshDataGrids(string searchText)
        {
            foreach (var item in Instance.TabItems.Cast<TabItem>().Where(x => x != null))
            {
                var content = item.Content as FrameworkElement;
                var containingSearchableDataGrid = (content == null ? null : content.DataContext) as IContainingSearchableDataGrid;

                if (containingSearchableDataGrid is not null && containingSearchableDataGrid.SheetsView != null && Instance.CurrentViewModel != null)
                {
                    // A tab whose edit could not be committed keeps its old filter, its search
                    // text and the user's pending edit.
                    if (!TryRefreshGroup(content, containingSearchableDataGrid))
                        continue;

                    try
                    {
                        containingSearchableDataGrid.SheetsView.Filter = Instance.CurrentViewModel.SearchTextFilter;

                        containingSearchableDataGrid.SearchText = searchText ?? "";
                        containingSearchableDataGrid.SheetsView.Refresh();
                    }
                    catch (Exception e)
                    {
                        Log?.Error(nameof(SheetsSearchService) + "." + nameof(RefreshDataGrids), e, Describe(containingSearchableDataGrid));
                    }
                }
            }
        }

        // Commits any pending (row) edit before a view is refreshed and skips views whose edit could not be committed.
        private static bool TryRefreshGroup(FrameworkElement view, IContainingSearchableDataGrid vm)
        {
            // Only an editable collection view can have an edit in flight, so any other SheetsView is
            // refreshed straight away.
            var items = vm.SheetsView as IEditableCollectionView;
            if (items is null || (!items.IsEditingItem && !items.IsAddingNew))
                return true; // nothing in flight, nothing to protect

            var grid = view.FindVisualChild<DataGrid>();
            // The edit is committed only when the found grid is bound to this very SheetsView, so a
            // grid that shows other items is never committed for this view model.
            var datagridMatchesVM = (grid != null) && (ReferenceEquals(grid.ItemsSource, vm.SheetsView));
            if (datagridMatchesVM)
                grid.CommitEdit(DataGridEditingUnit.Row, exitEditingMode: true);

            // This checks the view again instead of trusting CommitEdit. The edit may still be
            // open, for example when row validation rejected it or when no matching grid was
            // found.
            if (!(items.IsEditingItem || items.IsAddingNew))
                return true;

            Log?.Warning($"RefreshDataGrids skipped a view with a pending edit that could not be committed (gridFound={datagridMatchesVM}): {Describe(vm)}");
            return false;
        }

        private static string Describe(IContainingSearchableDataGrid vm)
        {
            var items = vm.SheetsView as IEditableCollectionView;
            // An edit item takes precedence over an add item, and an item that is not an
            // ISheetModel is shown as none.
            var editedItem = (items?.CurrentEditItem ?? items?.CurrentAddItem) as ISheetModel;
            var id = editedItem?.ToString() ?? "none";
            return $"viewModel={vm.GetType().Name}, isEditingItem={items?.IsEditingItem}, isAddingNew={items?.IsAddingNew}, editItem={id}, vmSearchText=\"{vm.SearchText}\"";
        }

        /// <summary>
        /// Trace with entries [summary, none, A, B, C]. Checking only B unchecks none and labels
        /// the summary B. Checking A and B gives the MultipleSheetSets label. Checking all three
        /// checks none and the summary and uses the NoneSheetSetProperty label. Unchecking
        /// everything resets the summary to AllSheets, unchecked.
        /// </summary>
        public void ViewSetClicked(ViewSheetSetInfo set)
        {
            if (set is not null)
            {
                // All Sheets
                var allViewSetsOption = ViewSets.First();
                var noneViewSetsOption = ViewSets.Skip(1).First();
                if (set == noneViewSetsOption)
                {
                    // The none entry works as select-all: its new state is copied to every entry,
                    // including the summary and itself.
                    ViewSets.ToList().ForEach(x => x.IsChecked = set.IsChecked);
                }
                else
                {
                    noneViewSetsOption.IsChecked = false;
                }

                // Counts only the real sheet sets and skips the two leading entries.
                var checkedItems = ViewSets.Skip(2).Count(x => x.IsChecked);
                if (checkedItems == 0) // if no check items
                {
                    if (noneViewSetsOption.IsChecked)
                    {
                        allViewSetsOption.Name = Resources.NoneSheetSetProperty;
                        noneViewSetsOption.IsChecked = true;
                        allViewSetsOption.IsChecked = true;
                    }
                    else
                    {
                        allViewSetsOption.Name = Labels.AllSheetSets;
                        allViewSetsOption.IsChecked = false;
                    }
                }

                // With no real sets, only the empty-selection branch above applies.
                if (ViewSets.Count > 2)
                {
                    if (checkedItems == 1)
                    {
                        var fromItem = ViewSets.Skip(2).First(x => x.IsChecked);
                        allViewSetsOption.Name = fromItem.Name;
                        allViewSetsOption.IsChecked = true;
                    }
                    else if (checkedItems == ViewSets.Count - 2) // that means we checked all(except initial two item "All/No Sheets")
                    {
                        allViewSetsOption.Name = Resources.NoneSheetSetProperty;
                        noneViewSetsOption.IsChecked = true;
                        allViewSetsOption.IsChecked = true;
                    }
                    else if (checkedItems > 1)
                    {
                        allViewSetsOption.Name = Resources.ViewSets.Multiple;
                        allViewSetsOption.IsChecked = true;
                    }
                }
            }

            // Also runs when set is null, so the grids are filtered again with the current text.
            RefreshDataGrids(SearchText);
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            // A value that is not a searchable view model becomes null, which the setter ignores.
            // A new view model receives the shared search text so it filters like the others.
            Instance.CurrentViewModel = e.NewValue as IContainingSearchableDataGrid;
            if (Instance.CurrentViewModel is not null)
                Instance.CurrentViewModel.SearchText = Instance.SearchText;
        }

        private static void GettingTabItemChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Instance.TabItems = e.NewValue as ItemCollection;
        }

        public static void SetCurrentViewModel(DependencyObject element, ViewModelBase value)
        {
            element.SetValue(SheetsSearchService.CurrentViewModelProperty, value);
        }
        public static ViewModelBase GetCurrentViewModel(DependencyObject element)
        {
            return (ViewModelBase)element.GetValue(SheetsSearchService.CurrentViewModelProperty);
        }

        public static void SetTabItemCollection(DependencyObject element, ItemCollection value)
        {
            element.SetValue(SheetsSearchService.TabItemCollectionProperty, value);
        }
        public static ItemCollection GetTabItemCollection(DependencyObject element)
        {
            return (ItemCollection)element.GetValue(SheetsSearchService.TabItemCollectionProperty);
        }

        /// <summary>
        /// Drops only the singleton reference, taking the view sets and the tab collection with it.
        /// The static current view model stays.
        /// </summary>
        public void Dispose()
        {
            _instance = null;
        }
    }
}
