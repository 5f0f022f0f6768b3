/*
 * Narrows the model's families and types by scope, category and parameter rules, then acts in
 * Revit on the rows the user checks or highlights. The scope radio buttons, the category combo
 * box, the category tree and the search boxes all lead to FillDataGrid. FillDataGrid loads
 * categories that have not been loaded yet through a progress dialog, gathers their leaf items and
 * rebinds the families grid through a filtered view. Apply runs ApplyFilter, which tests
 * type-level conditions on each item and instance-level conditions on each of its element rows, and
 * sets the IsEnabled flags that GridViewFilter reads. Isolation goes through external-event
 * commands whose TaskFinished callbacks update state afterwards. Profiles carry scope, categories
 * and filter sets both ways through the static CurrentTemPlateInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Profiles;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.OneFilter.ViewModels;
using AlneNex.One.OneFilter.UI.Windows;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.OneFilter.Enums;
using Support;

namespace AlneNex.One.OneFilter.UI.Controls
{
    public partial class RulesAndSetsControl
    {
        /// <summary>
        /// Set once in the constructor from the UIDocument passed in. Every model read, selection
        /// change and active-view query in this class goes through these two fields.
        /// </summary>
        private readonly Document mDocument;
        private readonly UIDocument mUiDocument;
        /// <summary>
        /// Backing field for IsActiveView. The scope checks in this class read
        /// ActiveViewRadio.IsChecked directly rather than this flag.
        /// </summary>
        private bool mIsActiveView;
        private bool mIsForSelection;
        private UI_MainWindow mMainWindow;
        private bool mIsControlLoaded;
        /// <summary>
        /// Guards the one-time setup in SelectSets. It is cleared on the first pass, so
        /// later calls only mark the control loaded.
        /// </summary>
        private bool mIsFirstTime = true;
        /// <summary>
        /// True means the grid's context-menu Isolate action will isolate the highlighted rows.
        /// False means it will turn isolation off. OnIsolateTaskFinished flips it after each
        /// command. ContextMenuOpening sets it back to true when the view no longer has a temporary
        /// hide/isolate.
        /// </summary>
        private bool mIsTemporaryModeActive = true;
        /// <summary>
        /// Set by the right-button-down handler only when the click hit a DataGridRow.
        /// ContextMenuOpening reads it and clears it, so every right click is judged on its own.
        /// </summary>
        private bool mHighlightRightClicked;
        /// <summary>
        /// Static, so every instance shares it. It holds the scope, categories and filter sets for
        /// the profile being edited. Reset, ResetUI and PrfFilterUserControl_ProfileChanged replace it, and
        /// AddOrModifyProfile fills it before saving.
        /// </summary>
        internal static TemPlateInfo CurrentTemPlateInfo { get; set; } = new TemPlateInfo();
        public bool IsActiveView
        {
            get => mIsActiveView;
            set => mIsActiveView = value;
        }

        public bool IsForSelection
        {
            get => mIsForSelection;
            set => mIsForSelection = value;
        }

        /// <summary>
        /// Holds the ids this control last pushed into the Revit selection through Select, the
        /// context Select or Zoom to.
        /// </summary>
        public List<ElementId> NewListOfSelectedElements { get; set; } = new List<ElementId>();
        /// <summary>
        /// Passed to CategoryFilters.RefreshElementState and to BindInitialState as the
        /// current selection when categories are rebuilt.
        /// </summary>
        public List<ElementId> CurrentListOfSelectedElements { get; set; } = new List<ElementId>();
        public UI_MainWindow CurrentMainWindow { get => mMainWindow; set => mMainWindow = value; }
        public bool IsControlLoaded { get => mIsControlLoaded; set => mIsControlLoaded = value; }
        /// <summary>
        /// The leaf items last bound to the grid after the parameter list update succeeded. It is
        /// null when the grid was filled with nothing. New filter sets are built from it, and
        /// PrfFilterUserControl_ProfileChanged takes common parameters from it.
        /// </summary>
        private List<CustomItem> mSelectedCustomItems { get; set; }
        /// <summary>
        /// The sum of InstanceCount over the rows that pass the grid filter. It is recomputed in
        /// CalculateSelectedElementsFromDataGrid and is the total shown in the selection text.
        /// </summary>
        public int mTotalInstanceCount { get; set; }
        /// <summary>
        /// When false, the tree's CheckBox handlers mark the event handled and return at once. Bulk
        /// changes to category IsSelected, which reach the bound check boxes, then don't trigger
        /// one FillDataGrid per category.
        /// </summary>
        public bool AllowTreeViewCheckBoxEvent { get; set; } = true;

        /// <summary>
        /// The view model is assigned before InitializeComponent builds the XAML, so the
        /// SelectionText binding has its source as soon as the controls exist.
        /// </summary>
        public RulesAndSetsControl(UIDocument uidoc, UI_MainWindow wnd)
        {
            Logger.LogEvent(nameof(RulesAndSetsControl));

            CurrentMainWindow = wnd;
            mUiDocument = uidoc;
            mDocument = uidoc.Document;

            DataContext = new RulesAndSetsControlViewModel(mUiDocument, wnd);

            InitializeComponent();

            Logger.LogSuccess(nameof(RulesAndSetsControl));
        }

        /// <summary>
        /// The first call does the full setup. It binds the collectors and adds one empty filter
        /// set to FilterPanel, which stays disabled until the grid has items. It then checks Whole
        /// model, binds categories and offers Active view only when the document has an active
        /// view (otherwise the whole model is the only scope). Every call, the first included,
        /// marks the control loaded.
        /// </summary>
        public void SelectSets(List<ElementId> elements)
        {
            if (mIsFirstTime)
            {
                CurrentListOfSelectedElements = elements;
                UIFilterSet.CreateFilterSet(null, FilterPanel);
                FilterPanel.IsEnabled = false;
                // Checking the radio raises rdWholeModel_Checked. If the tree has no ItemsSource
                // yet, that handler stops after refreshing scope and doesn't fill the grid.
                WholeModelRadio.IsChecked = true;
                BindInitialState(elements);
                mIsFirstTime = false;
                bool totalModel = CategoryFilters.IsTotalModelActivated(mUiDocument);
                SetCommands(!totalModel);
            }
            IsControlLoaded = true;
        }

        /// <summary>
        /// Pushes profile information twice: once for the full category list and once for
        /// Categories.GetCustomItems() marked as a pending action. When the view changed and the scope is
        /// Active view, membership in the view may differ, so the tree is filtered again and the
        /// grid rebuilt. Otherwise only the grid's action buttons are refreshed.
        /// </summary>
        public void RefreshActiveView(bool isViewChanged)
        {
            CategoryFilters.RefreshElementState(mUiDocument, Categories.GetCategoryCollections(), CurrentListOfSelectedElements, isViewChanged, false);

            // The items are copied into a new list, so InitSelectionBlocksForCategories gets a list separate
            // from Categories.GetCustomItems().
            var selectedCats = new List<CustomItem>();
            foreach (var item in Categories.GetCustomItems())
            {
                selectedCats.Add(item);
            }

            CategoryFilters.InitSelectionBlocksForCategories(mUiDocument, selectedCats, CurrentListOfSelectedElements, isViewChanged, false, null);
            if (isViewChanged && ActiveViewRadio.IsChecked == true)
            {
                if (CategoryTreeView.ItemsSource != null)
                {
                    CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
                }
                var @bool = FillDataGrid();
            }
            else
            {
                FilterCollectionCache.BindCategoriesAndSelection(mUiDocument, FamiliesDataGrid, IsolateButton, ControlType.RulesAndSets);
            }
        }


        /// <summary>
        /// Makes sure a template object exists, unchecks every leaf in the category combo box, and
        /// rebinds the tree to the full category list with EditorTextFilter attached.
        /// </summary>
        public void BindInitialState(List<ElementId> elements)
        {
            if (CurrentTemPlateInfo == null)
            {
                CurrentTemPlateInfo = new TemPlateInfo();
            }
            FilterCollectionCache.UnCheckAllLeaves(CategoryFilterComboBox);
            BindCategoriesWithPreProfileSettings(true, Categories.GetCategoryCollections());
        }

        /// <summary>
        /// Active view is re-enabled on every call. When the current view is not valid for
        /// selection, Whole model is forced. Checking WholeModelRadio clears ActiveViewRadio
        /// through their shared Scope group, so the check that follows normally leaves the Active
        /// view option disabled.
        /// </summary>
        public void SetCommands(bool isValidForSelection)
        {
            ActiveViewRadio.IsEnabled = true;
            if (!isValidForSelection)
            {
                WholeModelRadio.IsChecked = true;
                if (ActiveViewRadio.IsChecked != true)
                {
                    ActiveViewRadio.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Binds the categories in TreeView
        /// </summary>
        private void BindCategoriesWithPreProfileSettings(bool isAll, List<CategoryCollection> allCategories)
        {
            // GetDefaultView returns the one shared view for this collection. The filter set here
            // is therefore the one that every later Refresh on the tree's ItemsSource re-runs.
            var categoryCollectionView = CollectionViewSource.GetDefaultView(Categories.GetCategoryCollections());
            categoryCollectionView.Filter = EditorTextFilter;
            CategoryTreeView.ItemsSource = categoryCollectionView;
        }

        /// <summary>
        /// Filtering the tree again also rewrites each category's CustomItem.IsEnabled in
        /// EditorTextFilter. The grid is rebuilt because GridViewFilter reads those flags.
        /// </summary>
        private void txtSearchCategory_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null) { return; }
            CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
            var @bool = FillDataGrid();
        }

        /// <summary>
        /// Tree events are turned off, then every category the tree currently shows is marked
        /// selected. The grid is filled with addSingleItemAnyStatus, so every row and every newly
        /// loaded item is checked. If the parameter update rejects the items, the box is unchecked.
        /// The categories that were visible stay selected, all others are cleared, and the grid is
        /// filled again without forcing every row on.
        /// </summary>
        private void chkAllCategory_Checked(object sender, RoutedEventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null) { return; }
            AllowTreeViewCheckBoxEvent = false;

            try
            {
                var allCategories = new List<CategoryCollection>();
                // CategoryTreeView.Items reflects the filtered view. Only categories that pass
                // EditorTextFilter are snapshotted here and selected, and hidden categories keep
                // their state.
                allCategories.AddRange(CategoryTreeView.Items.Cast<CategoryCollection>().ToList());
                var existingCats = new List<string>();
                existingCats.AddRange(allCategories.Select(p => p.Name).ToList());
                foreach (CategoryCollection category in allCategories)
                {
                    category.IsSelected = true;
                }

                // FillDataGrid returns false only when UICondition.UpdateParameterList rejects the
                // collected items. A cancelled progress dialog still returns true with an empty
                // grid.
                if (!FillDataGrid(null, true))
                {
                    AllCategoriesCheckBox.Checked -= chkAllCategory_Checked;
                    AllCategoriesCheckBox.IsChecked = false;
                    AllCategoriesCheckBox.Checked += chkAllCategory_Checked;
                    foreach (var category in Categories.GetCategoryCollections())
                    {
                        if (existingCats.Contains(category.Name))
                        {
                            category.IsSelected = true;
                        }
                        else
                        {
                            category.IsSelected = false;
                        }
                    }
                    var @bool = FillDataGrid();
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            // Restored after the try/catch, so a thrown error does not leave tree check boxes
            // suppressed.
            AllowTreeViewCheckBoxEvent = true;
        }

        /// <summary>
        /// Clears only the categories the tree currently shows. Tree events are suppressed during
        /// the loop, and a single FillDataGrid follows.
        /// </summary>
        private void chkAllCategory_Unchecked(object sender, RoutedEventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null) { return; }
            try
            {
                AllowTreeViewCheckBoxEvent = false;
                foreach (CategoryCollection category in CategoryTreeView.Items)
                {
                    category.IsSelected = false;
                }
                var @bool = FillDataGrid();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            AllowTreeViewCheckBoxEvent = true;
        }

        /// <summary>
        /// The combo box values feed EditorTextFilter. Closing the drop-down filters the tree
        /// again, which updates category visibility, and then rebuilds the grid.
        /// </summary>
        private void CmbFilter_DropDownClosed(object sender, EventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null) { return; }
            CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
            var @bool = FillDataGrid();
        }

        /// <summary>
        /// Filling with this category checks every row whose ElementCategory equals the category
        /// name. If the fill is rejected, the box is set back to unchecked. That raises
        /// CheckBox_Unchecked, and the grid is filled again without this category.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!AllowTreeViewCheckBoxEvent)
            {
                e.Handled = true;
                return;
            }
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                CategoryCollection category = checkBox.DataContext as CategoryCollection;

                if (category != null)
                {
                    if (!FillDataGrid(category))
                    {
                        checkBox.IsChecked = false;
                    }
                }
            }
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!AllowTreeViewCheckBoxEvent)
            {
                e.Handled = true;
                return;
            }
            var @bool = FillDataGrid();
        }

        /// <summary>
        /// Only the tree is filtered again here. With the box checked, EditorTextFilter keeps only
        /// categories that are already selected.
        /// </summary>
        private void cbhideExistingCats_Click(object sender, RoutedEventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null) { return; }
            // update the treeview filtering
            CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
        }

        /// <summary>
        /// A category passes when any of its FilterKeys is among the combo box values, it lies in
        /// the active view when that scope is chosen, its name matches the search text, and, when
        /// hiding is on, it is selected. The result is also written to CustomItem.IsEnabled, which
        /// GridViewFilter checks. Filtering the tree therefore also hides that category's grid
        /// rows. For example, values 3 and 7 give keys "3" and "7", so FilterKeys ["7"] passes the
        /// first test.
        /// </summary>
        public bool EditorTextFilter(object o)
        {
            var category = o as CategoryCollection;
            if (category == null) { return false; }
            bool resultOfCatSel;
            List<string> selectedCats = new List<string>();
            foreach (var i in CategoryFilterComboBox.SelectedItems.Values)
            {
                // The combo values are unboxed as int and turned into strings, because FilterKeys
                // is compared as strings. When nothing is picked in the combo box, the list is
                // empty and no category passes.
                int ind = (int)i;
                selectedCats.Add(ind.ToString());
            }
            resultOfCatSel = category.CatType.Any(p => selectedCats.Contains(p));
            if (resultOfCatSel)
            {
                if (ActiveViewRadio.IsChecked == true)
                {
                    resultOfCatSel = category.CurrentFilter.IsInActiveView;
                }
            }
            if (resultOfCatSel)
            {
                if (!string.IsNullOrEmpty(CategorySearchBox.Text))
                {
                    resultOfCatSel = MatchesSearch(category.Name, CategorySearchBox.Text);
                }
            }
            if (resultOfCatSel)
            {
                if (HideExistingCategoriesCheckBox.IsChecked == true)
                {
                    resultOfCatSel = category.IsSelected;
                }
            }
            // The visibility is mirrored only for categories whose items are loaded. A null
            // CustomItem means the category has not been loaded yet.
            if (category.CateAsCustomItem != null)
            {
                category.CateAsCustomItem.IsEnabled = resultOfCatSel;
            }
            return resultOfCatSel;
        }
        /// <summary>
        /// The scope flags of the control and of the condition rows are set before the bound check. With the
        /// active-view test gone, the tree is filtered again and the grid refilled from the whole
        /// model.
        /// </summary>
        private void rdWholeModel_Checked(object sender, RoutedEventArgs e)
        {
            // The user selects the whole model
            IsActiveView = false;
            UICondition.IsActiveView = false;
            if (CategoryTreeView.ItemsSource == null) { return; }
            CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
            var @bool = FillDataGrid();
        }

        /// <summary>
        /// Also refreshes the main window's FilterControl for the new scope. If the grid fill is
        /// rejected, Whole model is checked instead. That raises rdWholeModel_Checked, which fills
        /// the grid again for the whole model.
        /// </summary>
        private void rdActiveView_Checked(object sender, RoutedEventArgs e)
        {
            // The user selects the active view
            IsActiveView = true;
            UICondition.IsActiveView = true;
            if (CategoryTreeView.ItemsSource == null) { return; }
            CurrentMainWindow.FilterControl.RefreshSelection(false, false);
            // update the treeview filtering
            CollectionViewSource.GetDefaultView(CategoryTreeView.ItemsSource).Refresh();
            if (!FillDataGrid())
            {
                WholeModelRadio.IsChecked = true;
            }
        }

        /// <summary>
        /// Nothing is reloaded. The grid view is filtered again against the search text, the totals
        /// are recounted over the remaining rows, and the action buttons are re-enabled or
        /// disabled.
        /// </summary>
        private void txtSearchElements_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CategoryTreeView.ItemsSource == null || FamiliesDataGrid.ItemsSource == null) { return; }
            CollectionViewSource.GetDefaultView(FamiliesDataGrid.ItemsSource).Refresh();
            CalculateSelectedElementsFromDataGrid();
            ToggleSelectionControls();
        }

        /// <summary>
        /// Click is raised after the check box toggles, and the binding pushes the new value at
        /// once through UpdateSourceTrigger PropertyChanged. That value is copied to every
        /// highlighted row, so one click on a multi-row selection checks or unchecks them all.
        /// </summary>
        private void gridSelectedStatus_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                var item = checkBox.DataContext as CustomItem;
                if (item != null)
                {
                    foreach (CustomItem customItem in FamiliesDataGrid.SelectedItems)
                    {
                        customItem.IsChecked = item.IsChecked;
                    }
                    CalculateSelectedInstances();
                    ToggleSelectionControls();
                }
            }
        }

        /// <summary>
        /// Items holds only the rows that pass GridViewFilter. The header check box therefore
        /// changes only the visible rows, and hidden rows keep their state.
        /// </summary>
        private void BtnFamilySelectALL_Click(object sender, RoutedEventArgs e)
        {
            if (FamiliesDataGrid.ItemsSource == null) { return; }
            foreach (CustomItem customItem in FamiliesDataGrid.Items)
            {
                customItem.IsChecked = true;
            }
            CalculateSelectedInstances();
            ToggleSelectionControls();
        }

        private void BtnFamilyUnSelectALL_Click(object sender, RoutedEventArgs e)
        {
            if (FamiliesDataGrid.ItemsSource == null) { return; }
            foreach (CustomItem customItem in FamiliesDataGrid.Items)
            {
                customItem.IsChecked = false;
            }
            CalculateSelectedInstances();
            ToggleSelectionControls();
        }




        #region Filtering


        /// <summary>
        /// Fills the family datagrid with the items of the selected categories
        /// </summary>
        private bool FillDataGrid(CategoryCollection selectedCategory = null, bool addSingleItemAnyStatus = false)
        {
            // Takes the selected in-scope categories and hands the unloaded ones to a modal
            // ProgressWindow. It gathers the leaf items of those that pass MatchesCategory,
            // applies the requested checking and rebinds the grid through a new filtered view. On
            // cancel, the tree selection is cut down to the categories that passed MatchesCategory
            // and the grid is bound empty.
            Logger.LogEvent(nameof(FillDataGrid));
            var allCategories = GetAllCategoriesBasedOnSheets();
            bool isCancelled = false;
            // A category whose CustomItem is still null has no item tree yet. Only those go to the
            // progress dialog.
            var notLoadedCategories = allCategories.Where(p => p.CateAsCustomItem == null).ToList();
            if (notLoadedCategories.Count != 0)
            {
                var progressWindow = new ProgressWindow(mUiDocument, notLoadedCategories, false);
                progressWindow.Owner = Window.GetWindow(this);
                progressWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // When the caller asks for every item to be checked, the progress window is told
                // to check the items it produces as well.
                progressWindow.SelectAll = addSingleItemAnyStatus;
                progressWindow.ShowDialog();
                isCancelled = progressWindow.IsCancelled;
                if (!isCancelled)
                {
                    // After a completed dialog, only the categories that pass IsLoadedCategory
                    // have their items registered as a pending profile action.
                    var loadedItems = notLoadedCategories.Where(IsLoadedCategory).Select(p => p.CateAsCustomItem).ToList();
                    CategoryFilters.InitSelectionBlocksForCategories(mUiDocument, loadedItems, CurrentListOfSelectedElements, true, true, null);
                }
            }
            var allFamilies = new List<CustomItem>();
            // The query is deferred. It is enumerated again in the cancel branch below, and
            // MatchesCategory runs again there.
            var availableCategories = allCategories.Where(MatchesCategory);
            if (!isCancelled)
            {
                foreach (var category in availableCategories)
                {
                    CustomItem.CollectLeafItems(category.CateAsCustomItem, allFamilies, false);
                }
            }
            // Rows are ordered by category, then family. For example, Walls/Basic comes after
            // Doors/Single-Flush and Doors/Double-Glass.
            allFamilies = allFamilies.OrderBy(p => p.CategoryName).ThenBy(p => p.FamilyName).ToList();
            // Without a selected category or the all flag, each row keeps the IsChecked value it
            // already had.
            if (selectedCategory != null)
            {
                foreach (var item in allFamilies.Where(p => p.CategoryName == selectedCategory.Name))
                {
                    item.IsChecked = true;
                }
            }
            else if (addSingleItemAnyStatus)
            {
                allFamilies.ForEach(p => p.IsChecked = true);
            }
            Categories.GetCategoryCollections().Where(IsCategoryVisible).ToList().ForEach(p => p.CateAsCustomItem.IsChecked = true);
            if (isCancelled)
            {
                foreach (CategoryCollection category in CategoryTreeView.Items)
                {
                    category.IsSelected = availableCategories.Contains(category);
                }
                if (addSingleItemAnyStatus)
                {
                    AllCategoriesCheckBox.IsChecked = false;
                }
            }
            // The grid is rebound only when the parameter update succeeded. After a rejection it
            // keeps its previous ItemsSource and counts.
            var result = FillDataGridActually(allFamilies);
            if (result)
            {
                // allFamilies is a new list on every fill, so a new default view is created here
                // and gets GridViewFilter.
                var dataGridView = CollectionViewSource.GetDefaultView(allFamilies);
                dataGridView.Filter = GridViewFilter;
                FamiliesDataGrid.ItemsSource = dataGridView;
                CalculateSelectedElementsFromDataGrid();
                ToggleSelectionControls();
                FilterCollectionCache.BindCategoriesAndSelection(mUiDocument, FamiliesDataGrid, IsolateButton, ControlType.RulesAndSets);
            }
            Logger.LogSuccess(nameof(FillDataGrid));
            return result;
        }

        /// <summary>
        /// Returns the categories marked selected. With Active view checked, the list is cut down
        /// to those whose IsInActiveView is set.
        /// </summary>
        private List<CategoryCollection> GetAllCategoriesBasedOnSheets()
        {
            List<CategoryCollection> allCategories = new List<CategoryCollection>();
            allCategories.AddRange(Categories.GetCategoryCollections().Where(p => p.IsSelected).ToList());
            if (ActiveViewRadio.IsChecked == true)
            {
                allCategories = allCategories.Where(p => p.CurrentFilter.IsInActiveView).ToList();
            }
            return allCategories;
        }

        /// <summary>
        /// With items, the parameter list is updated first. Only on success are the items kept, the
        /// filter panel enabled, calculated properties refreshed and each item given
        /// Reset(true). With no items, the stored list is dropped, the panel disabled
        /// and its condition rows cleared, and the result is true.
        /// </summary>
        private bool FillDataGridActually(List<CustomItem> customItems)
        {
            bool result = true;
            if (customItems.Count > 0)
            {
                result = UICondition.UpdateParameterList(customItems);
                if (result)
                {
                    mSelectedCustomItems = customItems;
                    FilterPanel.IsEnabled = true;
                    UIFilterSet.UpdateCalculatedPropertyAtAll(mSelectedCustomItems);
                    foreach (var item in customItems)
                    {
                        item.Reset(true);
                    }
                }
            }
            else
            {
                mSelectedCustomItems = null;
                FilterPanel.IsEnabled = false;
                UIFilterSet.ClearConditionRows(FilterPanel);
            }
            return result;
        }

        /// <summary>
        /// Checks what to show and what to hide
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool GridViewFilter(object o)
        {
            var item = o as CustomItem;
            if (item == null) { return false; }
            var result = true;
            if (result)
            {
                // A type row shows while it and its category node are enabled.
                result = item.IsEnabled && item.ParentItem?.IsEnabled != false;

                if (result)
                {
                    result = item.Children.FirstOrDefault(p => p.IsEnabled) != null;
                }
            }
            if (result)
            {
                result = false;
                if (ActiveViewRadio.IsChecked == true)
                {
                    if (item.ActiveFilter.IsInActiveView)
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
            }
            if (result)
            {
                string searchText = ElementSearchBox.Text;
                if (!string.IsNullOrEmpty(searchText))
                {
                    result = MatchesSearch(item.CategoryName, searchText)
                        || MatchesSearch(item.FamilyName, searchText)
                        || MatchesSearch(item.Name, searchText);
                }
            }
            return result;
        }

        /// <summary>
        /// Calculates the total instance count of all the listed elements
        /// </summary>
        private void CalculateSelectedElementsFromDataGrid()
        {
            int iCount = 0;
            foreach (CustomItem item in FamiliesDataGrid.Items)
            {
                var allItems = item.GetFilteredItems(ActiveViewRadio.IsChecked == true, false);
                item.InstanceCount = allItems.Count;
                iCount += item.InstanceCount;
            }
            mTotalInstanceCount = iCount;
            CalculateSelectedInstances();
        }

        /// <summary>
        /// Calculates the selected instances
        /// </summary>
        private void CalculateSelectedInstances()
        {
            int instanceCount = 0;
            foreach (CustomItem item in FamiliesDataGrid.Items)
            {
                if (item.IsChecked)
                {
                    instanceCount += item.InstanceCount;
                }
            }
            (DataContext as RulesAndSetsControlViewModel).SelectionText = string.Format(ControlTexts.SELECTED_INSTANCES_OF_TOTAL, mTotalInstanceCount, instanceCount);
        }

        #endregion Filtering

        /// <summary>
        /// Applies the custom Filters
        /// </summary>
        /// <param name="item1"></param>
        /// <returns></returns>
        private List<CustomItem> ApplyFilter(CustomItem item1)
        {
            // Tests every Type-level condition against the item itself and stores the result on
            // the condition. Rules count only when at least one set exists and every set has a
            // condition. Then only the matching element rows stay visible, and if none match the
            // item gets Reset(false). Otherwise the item gets Reset(true)
            // and all its element rows are returned. For example, two sets where one is empty apply
            // no narrowing.
            Logger.LogEvent(nameof(ApplyFilter));
            var filterSets = UIFilterSet.GetFilterSets();
            var all = filterSets.Count != 0 && filterSets.All(p => p.FilterConditions.Count != 0);
            filterSets = filterSets.OrderBy(p => p.LogicalCondition).ToList();
            foreach (var filterSet in filterSets)
            {
                // The results are stored on the shared FilterCondition objects.
                // EvaluateInstanceConditions later combines them with the instance results, so
                // this item's type results must be computed just before its element rows are
                // evaluated.
                foreach (var filterCondition in filterSet.FilterConditions.Where(p => p.FilterParam.ParameterFilterType == ParameterFilterTypes.Type).ToList())
                {
                    var condition = false;
                    var parameter = filterCondition.FilterParam;
                    if (parameter.ParameterFilterType == ParameterFilterTypes.Type)
                    {
                        // A condition whose parameter the item lacks counts as false.
                        if (item1.HasParameter(parameter))
                        {
                            condition = item1.CheckParamValue(parameter, filterCondition.LogicalCondition, filterCondition.Value);
                        }
                    }
                    filterCondition.ConditionResult = condition;
                }
            }
            if (all)
            {
                var customItem = PopulateAndGetMatchingInstances(filterSets, all, item1);
                if (customItem.Count > 0)
                {
                    item1.IsEnabled = true;
                    return customItem;
                }
                else
                {
                    item1.Reset(false);
                }
            }
            else
            {
                item1.Reset(true);
                return item1.Children;
            }
            Logger.LogSuccess(nameof(ApplyFilter));
            return new List<CustomItem>();
        }

        /// <summary>
        /// Runs the per-item filter over every leaf of the selected in-scope categories, not only
        /// the rows the grid shows. It then filters the grid again and recounts. The visible result
        /// comes from the IsEnabled flags the per-item pass sets.
        /// </summary>
        private void ApplyFilter()
        {
            var totalItems = new List<CustomItem>();
            foreach (var item in GetAllCategoriesBasedOnSheets())
            {
                CustomItem.CollectLeafItems(item.CateAsCustomItem, totalItems, false);
            }
            foreach (var item in totalItems)
            {
                ApplyFilter(item);
            }
            if (FamiliesDataGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(FamiliesDataGrid.ItemsSource).Refresh();
            }
            CalculateSelectedElementsFromDataGrid();
        }

        /// <summary>
        /// First hides every element row of the item. Each one is then evaluated against every set,
        /// and it matches only when every set's ActualResult is true, so sets are joined by AND.
        /// Only the matches are made visible again. For example, set A (Or) with results true and
        /// false gives true. Set B (And) with results true and false gives false, so the element row
        /// is hidden.
        /// </summary>
        private List<CustomItem> PopulateAndGetMatchingInstances(List<FilterSet> filterSets, bool all, CustomItem item1)
        {
            var customItems = item1.Children;
            // First, we hide all the elements
            customItems.ForEach(p => p.IsEnabled = false);

            // Now, we will determine which all elements satisfies the filter conditions
            var newLst = new List<CustomItem>();
            foreach (var item in customItems)
            {
                foreach (var filterSet in filterSets)
                {
                    EvaluateInstanceConditions(item, filterSet);
                }
                bool matches = false;
                if (all)
                {
                    matches = filterSets.Select(p => p.SetResult).ToList().All(p => p);
                }
                else
                {
                    matches = true;
                }
                if (matches)
                {
                    newLst.Add(item);
                }
            }
            newLst.ForEach(p => p.IsEnabled = true);
            return newLst;
        }

        /// <summary>
        /// Recomputes only the Instance-level conditions for this element row, then combines all of
        /// the set's conditions. The combination includes the Type-level results ApplyFilter just
        /// stored. For example, with And, a type result of true and an instance result of false
        /// make the set false. With Or, the same results make it true.
        /// </summary>
        private static void EvaluateInstanceConditions(CustomItem item, FilterSet filterSet)
        {
            foreach (var filterCondition in filterSet.FilterConditions.Where(p => p.FilterParam.ParameterFilterType == ParameterFilterTypes.Instance).ToList())
            {
                var condition = false;
                if (filterCondition.FilterParam.ParameterFilterType == ParameterFilterTypes.Instance)
                {
                    if (item.HasParameter(filterCondition.FilterParam))
                    {
                        //Here, we check the condition
                        condition = item.CheckParamValue(filterCondition.FilterParam, filterCondition.LogicalCondition, filterCondition.Value);
                    }
                }
                filterCondition.ConditionResult = condition;
            }
            var actRes = filterSet.FilterConditions.Select(p => p.ConditionResult).ToList();
            if (filterSet.LogicalCondition == LogicalConditions.Or)
            {
                filterSet.SetResult = actRes.Any(p => p);
                return;
            }
            filterSet.SetResult = actRes.All(p => p);
        }

        /// <summary>
        /// A method to select the list of elements in Revit
        /// </summary>
        public void ApplyAllFeatures()
        {
            try
            {
                var selectedElements = GetCheckedElementIds(false);
                if (selectedElements.Count > 0)
                {
                    NewListOfSelectedElements = selectedElements;
                    mUiDocument.Selection.SetElementIds(selectedElements);
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        /// <summary>
        /// Turning the toggle on first clears any temporary hide/isolate in the active view. The
        /// element ids are gathered and an IsolateViewCommand is queued through the external event.
        /// When no ids are found, the toggle is set back to off. Turning it off queues a
        /// DisableTemporaryIsolateCommand instead. Either way, TaskFinished runs when the command
        /// completes.
        /// </summary>
        private void btnIsolate_Click(object sender, RoutedEventArgs e)
        {
            Logger.LogButton(ControlType.RulesAndSets);
            if (IsolateButton.IsChecked == true)
            {
                if (mDocument.ActiveView.IsTemporaryHideIsolateActive())
                {
                    mDocument.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                }
                var allElements = FilterCollectionCache.FillDoc(mDocument, CurrentMainWindow, FamiliesDataGrid, false, false);
                if (allElements != null)
                {
                    if (allElements.Count > 0)
                    {
                        var isolateCommand = new IsolateViewCommand();
                        isolateCommand.Elements = allElements;
                        isolateCommand.TaskFinished += TaskFinished;
                        // The command is queued on the shared external event, which Revit runs
                        // when it allows API calls.
                        GeneralFunction.RaiseEvent(RevitApplication.EventHandler, isolateCommand);
                        return;
                    }
                }
                IsolateButton.IsChecked = false;
                return;
            }
            var disableCommand = new DisableTemporaryIsolateCommand();
            disableCommand.TaskFinished += TaskFinished;
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, disableCommand);
        }

        /// <summary>
        /// Runs after an isolate or disable command completes and updates the main window's filter
        /// flags.
        /// </summary>
        public void TaskFinished()
        {
            CurrentMainWindow.SetFilterFlags(true, false);
        }

        /// <summary>
        /// The flag only picks the message text: the save wording for Save selection, otherwise the
        /// select wording. On success, the Revit selection is cleared before the ids are returned.
        /// </summary>
        private List<ElementId> GetCheckedElementIds(bool useRightSheetButton)
        {
            var allElements = GetCheckedElementIds();
            if (allElements.Count == 0)
            {
                var @bool = ShowMessage.Show(useRightSheetButton ? ControlTexts.NO_ELEMENTS_SELECTED_TO_SAVE : ControlTexts.NO_ELEMENTS_SELECTED, CurrentMainWindow, 250);
                return allElements;
            }
            mUiDocument.Selection.SetElementIds(new List<ElementId>());
            return allElements;
        }

        /// <summary>
        /// Calculates the element ids of the checked items in the grid
        /// </summary>
        /// <returns></returns>
        internal List<ElementId> GetCheckedElementIds()
        {
            var allElements = new List<ElementId>();
            foreach (CustomItem item in FamiliesDataGrid.Items)
            {
                if (item.IsChecked)
                {
                    allElements.AddRange(item.GetElementIds(ActiveViewRadio.IsChecked == true, false));
                }
            }
            return allElements;
        }

        /// <summary>
        /// Unchecks every leaf item, unbinds grid and tree, clears the category picks and the
        /// template, and rebinds the categories. Unlike ResetUI, it leaves tree events on, keeps
        /// the filter rows and doesn't reset the check boxes.
        /// </summary>
        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            var selTypeInCats = new List<CustomItem>();
            foreach (var item in Categories.GetCustomItems())
            {
                CustomItem.CollectLeafItems(item, selTypeInCats, false);
            }
            foreach (var item in selTypeInCats)
            {
                item.IsChecked = false;
            }
            FamiliesDataGrid.ItemsSource = null;
            foreach (var item in Categories.GetCategoryCollections())
            {
                item.IsSelected = false;
            }
            CategoryTreeView.ItemsSource = null;
            CategoryFilterComboBox.SelectedItems = null;
            CurrentTemPlateInfo = new TemPlateInfo();
            BindInitialState(CurrentListOfSelectedElements);
        }

        private void BtnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            // Exports the grid's rows through FilterCollectionCache with both options off.
            FilterCollectionCache.InitSelectionFamiliesExport(mUiDocument, FamiliesDataGrid, false, false);
        }

        /// <summary>
        /// Clears the rule rows. Every element row of the selected categories then gets
        /// Reset(true), the same state ApplyFilter gives items when no complete rule set
        /// exists. The grid is filtered again and recounted.
        /// </summary>
        private void btnClearApply_Click(object sender, RoutedEventArgs e)
        {
            UIFilterSet.ClearConditionRows(FilterPanel);
            foreach (var category in Categories.GetCategoryCollections().Where(p => p.IsSelected))
            {
                foreach (var item in category.CateAsCustomItem.Children)
                {
                    item.Reset(true);
                }
            }
            if (FamiliesDataGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(FamiliesDataGrid.ItemsSource).Refresh();
            }
            CalculateSelectedElementsFromDataGrid();
        }

        private void btnFilterApply_Click(object sender, RoutedEventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// When we click on "Add" button in filter, a new filter set will be added into the filter panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddFilter_Click(object sender, RoutedEventArgs e)
        {
            // Adds a new filter set to the panel, built from the items currently bound to the
            // grid.
            var filterSet = UIFilterSet.CreateFilterSet(mSelectedCustomItems, FilterPanel);
        }

        private void btnSaveAsSelections_Click(object sender, RoutedEventArgs e)
        {
            // The true flag chooses the "nothing to save" message when no instances are checked.
            var selectedElements = GetCheckedElementIds(true);
            if (selectedElements.Count > 0)
            {
                SelectionLabels.CreateSelectionSet(mDocument, CurrentMainWindow, selectedElements, ButtonSelectAsSelections_Clicked);
            }
        }

        /// <summary>
        /// Callback given to SaveSelectionToApplicationProfile. It registers the saved selection in
        /// the active selection registry.
        /// </summary>
        void ButtonSelectAsSelections_Clicked(SelectionInfo selectionInfo)
        {
            ActiveSelectionRegistry.Instance.Register(selectionInfo);
        }

        /// <summary>
        /// Gathers ids the same way GetCheckedElementIds does. Save, the selection combo, Isolate
        /// and Section box are enabled only when at least one instance id exists. For example,
        /// checked rows with no instances in the active view leave all four disabled.
        /// </summary>
        public void ToggleSelectionControls()
        {
            var selectedElements = new List<ElementId>();
            foreach (CustomItem item in FamiliesDataGrid.Items)
            {
                if (item.IsChecked)
                {
                    selectedElements.AddRange(item.GetElementIds(ActiveViewRadio.IsChecked == true, false));
                }
            }
            if (selectedElements.Count == 0)
            {
                SaveSelectionsButton.IsEnabled = false;
                SelectionComboBox.IsEnabled = false;
                IsolateButton.IsEnabled = false;
                SectionBoxButton.IsEnabled = false;
            }
            else
            {
                SaveSelectionsButton.IsEnabled = true;
                SelectionComboBox.IsEnabled = true;
                IsolateButton.IsEnabled = true;
                SectionBoxButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Selects the highlighted elements in Revit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgContextHighLightElements_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the highlighted rows (SelectedItems), not on the checked ones, and replaces
            // the Revit selection with their instances.
            try
            {
                var allElements = GetSelectedElementsInRevit();
                if (allElements.Count > 0)
                {
                    NewListOfSelectedElements = allElements;
                    mUiDocument.Selection.SetElementIds(allElements);
                }
            }
            catch (Exception y)
            {
                Log.Exception(y);
            }
        }

        /// <summary>
        /// Selects and zooms to the highlighted elements
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgZoomToHighLightedElements_Click(object sender, RoutedEventArgs e)
        {
            // Selects the highlighted rows' instances first, then ShowElements zooms the view to
            // them.
            try
            {
                var allElements = GetSelectedElementsInRevit();
                if (allElements.Count > 0)
                {
                    NewListOfSelectedElements = allElements;
                    mUiDocument.Selection.SetElementIds(allElements);
                    mUiDocument.ShowElements(allElements);
                }
            }
            catch (Exception y)
            {
                Log.Exception(y);
            }
        }

        /// <summary>
        /// Hides the menu if no row was right-clicked or selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSelectedFamilies_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The menu is suppressed unless the right click landed on a row and rows are
            // highlighted. When the view no longer has a temporary hide/isolate while the menu is
            // in reset mode, it goes back to isolate mode and the Isolate header. This covers
            // isolation cleared by something other than this menu.
            if (!mHighlightRightClicked || FamiliesDataGrid.SelectedItems.Count == 0)
            {
                e.Handled = true;
            }
            mHighlightRightClicked = false;
            if (!mDocument.ActiveView.IsTemporaryHideIsolateActive() && !mIsTemporaryModeActive)
            {
                mIsTemporaryModeActive = true;
                IsolateHighlightedMenuItem.Header = ControlTexts.ISOLATE;
            }
        }

        private void dgSelectedFamilies_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-button-down comes before the context menu opens on button-up. Walking up from
            // the element that was hit finds out whether the click was inside a row rather than on
            // a header or empty space.
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            // iteratively traverse the visual tree
            while (dep != null)
            {
                if (dep is DataGridRow)
                {
                    mHighlightRightClicked = true;
                    return;
                }
                dep = VisualTreeHelper.GetParent(dep);
            }
        }

        /// <summary>
        /// Gets the element ids of the highlighted rows in the datagrid
        /// </summary>
        /// <returns>A Revit ElementId list</returns>
        private List<ElementId> GetSelectedElementsInRevit()
        {
            // Uses the highlighted rows, not the checked rows. Instances again follows the current
            // scope.
            var selectedElementIds = new List<ElementId>();

            foreach (CustomItem customItem1 in FamiliesDataGrid.SelectedItems)
            {
                selectedElementIds.AddRange(customItem1.GetElementIds(ActiveViewRadio.IsChecked == true, false));
            }
            return selectedElementIds;
        }

        /// <summary>
        /// Resets all the settings
        /// </summary>
        public void ResetUI()
        {
            // Tree events are suppressed while everything is cleared. The grid's ItemsSource is
            // cleared before the header check box is reset, so BtnFamilyUnSelectALL_Click returns
            // early. Filter rows are cleared and categories rebound, and with the grid unbound the
            // recount shows zero of zero.
            AllowTreeViewCheckBoxEvent = false;
            var selTypeInCats = new List<CustomItem>();
            foreach (var item in Categories.GetCustomItems())
            {
                CustomItem.CollectLeafItems(item, selTypeInCats, false);
            }
            foreach (var item in selTypeInCats)
            {
                item.IsChecked = false;
            }
            FamiliesDataGrid.ItemsSource = null;
            AllCategoriesCheckBox.IsChecked = false;
            SelectAllFamiliesCheckBox.IsChecked = false;
            foreach (var item in Categories.GetCategoryCollections())
            {
                item.IsSelected = false;
            }
            CategoryTreeView.ItemsSource = null;
            CategoryFilterComboBox.SelectedItems = null;
            CurrentTemPlateInfo = new TemPlateInfo();
            UIFilterSet.ClearConditionRows(FilterPanel);
            BindInitialState(CurrentListOfSelectedElements);
            AllowTreeViewCheckBoxEvent = true;
            CalculateSelectedElementsFromDataGrid();
        }

        public void ClearCache()
        {
            // Resets the filter set state kept by UIFilterSet.
            UIFilterSet.Reset();
        }

        /// <summary>
        /// If the profile change in actual window changes, this event will be called
        /// We must clear the window
        /// </summary>
        public void PrfFilterUserControl_ProfileChanged()
        {
            // Without a profile template, only the category combo box is refreshed. Otherwise
            // categories are selected from the template's ids, and ids missing from the document
            // are reported as warnings. Scope is re-applied so the grid rebuilds. Saved filter
            // sets are restored only if every condition's parameter is common to the current
            // items. Rules are then applied, every visible row is checked, and a reports window
            // opens when warnings exist.
            try
            {
                if (CurrentMainWindow == null) { return; }
                TemPlateInfo templateInfo = null;
                if (CurrentMainWindow.FiltersProfile.SelectedProfileData != null)
                {
                    templateInfo = ProfileUtility.GetProfileInformation(CurrentMainWindow.FiltersProfile.SelectedProfileData);
                }
                if (templateInfo != null)
                {
                    Categories.GetCategoryCollections().ForEach(p => p.IsSelected = false);
                    foreach (var item in templateInfo.SelectedCategories)
                    {
                        // The template stores built-in category ids, matched against the category
                        // Id. An id with no match is cast back to BuiltInCategory only to name it
                        // in the warning.
                        long builtInCategoryId = item;
                        var category = Categories.GetCategoryCollections().FirstOrDefault(p => p.Id == builtInCategoryId);
                        if (category != null)
                        {
                            category.IsSelected = true;
                        }
                        else
                        {
                            var reports = ReportViewModel.Instance.Reports;
                            OFReport oFReport = new OFReport();
                            oFReport.State = ReportStates.Warning;
                            oFReport.Message = string.Format(Texts.CATEGORY_X_DOES_NOT_EXIST_IN_THE_CURRENT_DOCUMENT_HENCE_SKIPPING_THE_CATEGORY, (BuiltInCategory)builtInCategoryId);
                            reports.Add(oFReport);
                        }
                    }
                    CurrentTemPlateInfo = templateInfo;
                    FilterCollectionCache.RefreshCategoryListView(CategoryFilterComboBox);
                    switch (CurrentTemPlateInfo.SelectionType)
                    {
                        case SelectionTypes.WholeModel:
                            // The radio is unchecked first when it is already checked, so setting
                            // it to true always raises Checked. The scope handler then filters the
                            // tree again and fills the grid for the newly selected categories.
                            if (WholeModelRadio.IsChecked == true)
                            {
                                WholeModelRadio.IsChecked = false;
                            }
                            WholeModelRadio.IsChecked = true;
                            break;

                        case SelectionTypes.ActiveView:
                            if (ActiveViewRadio.IsChecked == true)
                            {
                                ActiveViewRadio.IsChecked = false;
                            }
                            ActiveViewRadio.IsChecked = true;
                            break;
                    }
                    List<ParameterInfo> parameters = new List<ParameterInfo>();
                    // This is the item list from the grid fill that the scope handler above just
                    // ran. When that fill found nothing, there are no common parameters and every
                    // condition is reported.
                    if (mSelectedCustomItems != null)
                    {
                        parameters = CustomItem.CollectCommonParameters(mSelectedCustomItems);
                    }
                    var @bool = false;
                    foreach (var item in CurrentTemPlateInfo.FilterSets)
                    {
                        foreach (var filterCondition in item.FilterConditions)
                        {
                            // A single condition whose parameter is not common to the current
                            // items blocks restoring all sets, not only the set that holds it.
                            if (parameters.FirstOrDefault(p => p == filterCondition.FilterParam) == null)
                            {
                                var report = ReportViewModel.Instance.Reports;
                                OFReport oFReport = new OFReport();
                                oFReport.State = ReportStates.Warning;
                                oFReport.Message = string.Format(Texts.CATEGORY_PARAMETER_X_IN_FILTERSET_WILL_BE_SKIPPED, filterCondition.FilterParam.Name, filterCondition.FilterParam.Id);
                                report.Add(oFReport);
                                @bool = true;
                            }
                        }
                    }
                    if (!@bool)
                    {
                        UIFilterSet.RestoreFilterSets(mSelectedCustomItems, FilterPanel, CurrentTemPlateInfo.FilterSets);
                    }

                    if (FamiliesDataGrid.ItemsSource != null)
                    {
                        CollectionViewSource.GetDefaultView(FamiliesDataGrid.ItemsSource).Refresh();
                    }
                    // Applies whichever rules FilterPanel now holds. These are the restored sets,
                    // or the previous rows when restoring was skipped.
                    ApplyFilter();
                    FamiliesDataGrid.Items.Cast<CustomItem>().ToList().ForEach(p => p.IsChecked = true);
                    CalculateSelectedInstances();
                    ToggleSelectionControls();

                    var reps = ReportViewModel.Instance.Reports;
                    // A null report list counts as no reports.
                    bool isValid = reps == null ? false : reps.Count > 0;
                    if (isValid)
                    {
                        var window = new ProfileReportsWindow(ReportViewModel.Instance, CurrentMainWindow.FiltersProfile.GetCurrentSelectedProfile());
                        window.Owner = CurrentMainWindow;
                        window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // Closing the window clears the reports, so the next profile load shows
                        // only its own warnings.
                        window.Closed += Window_ClosedEvent;
                        window.Show();
                    }
                }
                else
                {
                    FilterCollectionCache.RefreshCategoryListView(CategoryFilterComboBox);
                }
            }
            catch (Exception x)
            {
                // Any failure in loading the profile is shown to the user as a task dialog with an
                // OK button.
                var @bool = ShowMessage.Show(x.Message, CurrentMainWindow, 250, MessageBoxButtons.OK);
            }
        }

        private void Window_ClosedEvent(object sender, EventArgs e)
        {
            ReportViewModel.Instance.Reports.Clear();
        }

        public void PrfFilterUserControl_AddProfile()
        {
            AddOrModifyProfile();
        }

        public void PrfFilterUserControl_SaveProfile()
        {
            AddOrModifyProfile();
        }

        private void AddOrModifyProfile()
        {
            // Scope is stored only when one of the radios is checked. If neither is, the template
            // keeps its previous SelectionType.
            if (WholeModelRadio.IsChecked == true)
            {
                CurrentTemPlateInfo.SelectionType = SelectionTypes.WholeModel;
            }
            else
            {
                if (ActiveViewRadio.IsChecked == true)
                {
                    CurrentTemPlateInfo.SelectionType = SelectionTypes.ActiveView;
                }
            }

            // Items is the filtered tree view, so only selected categories that pass
            // EditorTextFilter are saved.
            CurrentTemPlateInfo.SelectedCategories = CategoryTreeView.Items.Cast<CategoryCollection>().Where(p => p.IsSelected).Select(p => p.Id).ToList();
            CurrentTemPlateInfo.FilterSets = UIFilterSet.GetFilterSets();
            ProfileUtility.AddTemporaryTemPlateInfoToProfile(CurrentMainWindow.FiltersProfile, CurrentTemPlateInfo);
        }

        /// <summary>
        /// Gets the error msg for invalid profile usage
        /// </summary>
        /// <param name="profile">The selected Profile object</param>
        /// <returns>The error message to display</returns>
        public string IsValidProfile(Profile profile)
        {
            // A profile with data counts as valid only when it holds at least one filter set. An
            // empty string means valid, and a non-empty string is the message to show.
            var template = ProfileUtility.GetProfileInformation(profile.ProfileData);
            if (profile.ProfileData != null)
            {
                if (template.FilterSets == null || template.FilterSets.Count == 0)
                {
                    return Texts.PLEASE_PROVIDE_ATLEAST_ONE_FILTER_CONDITION_TO_ADD_THIS_PROFILE;
                }
            }
            return "";
        }

        private void SectionBoxBtn_Click(object sender, RoutedEventArgs e)
        {
            // Checked instance ids are resolved to elements and passed to the section box plugin
            // together with the "OneFilter" source tag.
            var elements = GetCheckedElementIds().Select(GetElement).ToList();
            SectionBoxManager.ShowSectionBox("OneFilter", mUiDocument, SectionBoxPluginOpened.FromPlugin, Log.Instance, elements, CurrentMainWindow);
        }

        private void dgIsolateHighLightedElements_Click(object sender, RoutedEventArgs e)
        {
            // In isolate mode, any existing temporary hide/isolate is cleared first. Highlighted
            // ids that fail IsMissingElement are kept. If some were dropped, the message starts
            // with the elements prefix. If none remain, the list becomes null and the "nothing to
            // highlight" message is shown. Otherwise a warning is shown when some were dropped,
            // and isolation is queued. In reset mode, a disable command is queued.
            if (mIsTemporaryModeActive)
            {
                if (mDocument.ActiveView.IsTemporaryHideIsolateActive())
                {
                    mDocument.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                }
                var selectedElements = GetSelectedElementsInRevit();
                var expectedElements = selectedElements.Where(IsMissingElement).ToList();
                selectedElements = selectedElements.Except(expectedElements).ToList();
                var errorMessage = "";
                if (expectedElements.Count > 0)
                {
                    errorMessage = errorMessage + ControlTexts.ELEMENTS + " ";
                    if (selectedElements.Count == 0)
                    {
                        selectedElements = null;
                    }
                }
                if (selectedElements != null)
                {
                    if (selectedElements.Count > 0)
                    {
                        if (expectedElements.Count > 0)
                        {
                            var @bool = ShowMessage.Show(errorMessage, CurrentMainWindow, 250);
                        }
                        var isolateCommand = new IsolateViewCommand();
                        isolateCommand.Elements = selectedElements;
                        // Subscribed before Raise, so OnIsolateTaskFinished is attached before
                        // Revit runs the external event.
                        isolateCommand.TaskFinished += OnIsolateTaskFinished;
                        GeneralFunction.RaiseEvent(RevitApplication.EventHandler, isolateCommand);
                        return;
                    }
                }
                errorMessage = errorMessage + ControlTexts.NO_ELEMENTS_EXIST_TO_HIGHLIGHT_1;
                var dlg = ShowMessage.Show(errorMessage, CurrentMainWindow, 250);
                return;
            }
            var disableCommand = new DisableTemporaryIsolateCommand();
            disableCommand.TaskFinished += OnIsolateTaskFinished;
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, disableCommand);
        }

        private void OnIsolateTaskFinished()
        {
            // Flips between isolate and reset mode after each completed command, and the menu
            // header follows the new mode.
            mIsTemporaryModeActive = !mIsTemporaryModeActive;
            if (mIsTemporaryModeActive)
            {
                IsolateHighlightedMenuItem.Header = ControlTexts.ISOLATE;
                return;
            }
            IsolateHighlightedMenuItem.Header = ControlTexts.RESET_ISOLATE;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model comes from the hosting window and is initialized before the control
            // logs that it has loaded.
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }

        private Element GetElement(ElementId elementId)
        {
            // Used as a projection over checked ids. Document.GetElement returns null for an id
            // that is not in the document.
            return mDocument.GetElement(elementId);
        }

        /// <summary>
        /// Unchecks every row of the loaded categories; with clearCategories the category picks
        /// are cleared too (the window calls it when it closes).
        /// </summary>
        public void UnSelectAll(bool clearCategories)
        {
            var leaves = new List<CustomItem>();
            foreach (var item in Categories.GetCustomItems())
            {
                CustomItem.CollectLeafItems(item, leaves, false);
            }
            leaves.ForEach(p => p.IsChecked = false);
            if (clearCategories)
            {
                Categories.GetCategoryCollections().ForEach(p => p.IsSelected = false);
            }
        }

        /// <summary>
        /// Stops this tab's view model from answering the window's visualize clicks.
        /// </summary>
        public void UnSubscribe()
        {
            EventAggregator.Instance.Unsubscribe<int>(DataContext, CommonLibrary.Messaging.Context.VisualizeButtonClicked);
        }

        /// <summary>
        /// A category whose element tree the progress dialog built.
        /// </summary>
        private static bool IsLoadedCategory(CategoryCollection category) => category.IsProcessed;

        /// <summary>
        /// A category that has an element tree to take rows from.
        /// </summary>
        private static bool MatchesCategory(CategoryCollection category) => category.CateAsCustomItem != null;

        /// <summary>
        /// A loaded category that the tree filter leaves visible.
        /// </summary>
        private static bool IsCategoryVisible(CategoryCollection category) => category.CateAsCustomItem != null && category.CateAsCustomItem.IsEnabled;

        /// <summary>
        /// An id the document no longer holds, which can't be isolated.
        /// </summary>
        private bool IsMissingElement(ElementId elementId) => mDocument.GetElement(elementId) == null;

        /// <summary>
        /// The search boxes match any part of a name, ignoring case.
        /// </summary>
        private static bool MatchesSearch(string text, string search) => text != null && text.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
