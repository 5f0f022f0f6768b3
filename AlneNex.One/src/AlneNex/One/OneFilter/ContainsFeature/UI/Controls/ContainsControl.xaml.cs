/*
 * Finds the model elements that lie inside checked containers and manages the panel around that
 * search. The constructor builds the view model from the active document and hooks the parent
 * window's activation; the search, checkbox and sorting handlers write UI state into that view
 * model and refresh its collection views. DoCalculations collects the checked categories, adds
 * their related categories, runs one geometric filter per checked container through FilterCaches,
 * merges and optionally narrows the results, then hands them to the view model. SetStatusCount
 * rebuilds the status line after every family selection or search change. progressBar must be
 * assigned from outside before DoCalculations or Reset runs.
 */
using Support;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.UI.Windows;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.UI.Windows;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace AlneNex.One.OneFilter.ContainsFeature.UI.Controls
{
    /// <summary>
    /// Interaction logic for ContainsControl.xaml
    /// </summary>
    public partial class ContainsControl : UserControl
    {
        /// <summary>
        /// Document of the UIDocument given to the constructor; used for collectors, the active
        /// view check and the value builder window.
        /// </summary>
        private readonly Document _doc;

        /// <summary>
        /// Set by the right-button handler when the click landed on a row, then read and cleared by
        /// the context menu handler, so the menu opens only after a right-click on a row.
        /// </summary>
        private bool _isGridItemSelected;
        /// <summary>
        /// Amount the progress bar advances per container, equal to the number of selected
        /// categories, so each container counts as its share of categories × containers.
        /// </summary>
        private int _checkpoint;
        /// <summary>
        /// Label of the container being processed, shown after the percentage.
        /// </summary>
        private string _categoryName;
        private Window _paramValueWindow;

        /// <summary>
        /// DoCalculations and Reset call into this without a null check.
        /// </summary>
        public CustomProgressBar progressBar { get; set; }

        public Window CurrentMainWindow { get; set; }

        public bool NewCalc { get; set; } = false;

        /// <summary>
        /// Casts DataContext on each access, so DataContext must stay a ContainsControlViewModel.
        /// </summary>
        private ContainsControlViewModel GridDataContext => (ContainsControlViewModel)DataContext;

        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against the
        /// view model on first load, and the container list is filled only after the combo box has
        /// its context.
        /// </summary>
        public ContainsControl(UIDocument uidoc, Window parent)
        {
            _doc = uidoc.Document;
            CurrentMainWindow = parent;
            var vm = new ContainsControlViewModel(uidoc, parent);
            parent.Activated += OnWindowActivated;

            DataContext = vm;
            InitializeComponent();
            // ContainersDG_Sorting tells the name and custom parameter columns by these headers.
            containerNameColumn.Header = Properties.Resources.ElemTrgEWT;
            customParameterColumn.Header = Properties.Resources.OwnerEWT;
            containerTypeCombo.DataContext = vm;
            vm.RefreshContainerList();
        }
        private void OnWindowActivated(object sender, EventArgs e)
        {
            // On every activation of the parent window, checks whether any listed container
            // element has stopped being a valid model object, and if so shows a message and clears
            // the temporary selection.
            if (GridDataContext.Containers.Any(x => !x.ContainerElement.IsValidObject))
            {
                bool result = ShowMessage.Show(@"Select at least one container!", CurrentMainWindow, 250);
                GridDataContext.ResetControls();
            }
        }

        private void txtSearchContainers_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.GridDataContext.ContainersSearchText = containerSearchBox.Text;

            // Refreshing the default view makes it re-evaluate its items after the stored search
            // text changes; without it the grid keeps the old rows.
            CollectionViewSource.GetDefaultView(this.containersGrid.ItemsSource).Refresh();
        }

        private void txtSearchElements_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.GridDataContext.ElementsSearchText = elementSearchBox.Text;
            if (this.selectedFamiliesGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(this.selectedFamiliesGrid.ItemsSource).Refresh();
            }

            // Sums ElementsCount over every row in the source, selected or not, and passes it as
            // the total; a sum of zero makes SetStatusCount fall back to the selected-only sum.
            int elementsCount = 0;
            if (this.selectedFamiliesGrid.ItemsSource != null)
            {
                foreach (var item in this.selectedFamiliesGrid.ItemsSource)
                {
                    elementsCount += ((ElementsContainer)item).InstanceCount;
                }
            }

            SetStatusCount(elementsCount);
        }

        private void gridSelectedStatus_Checked(object sender, RoutedEventArgs e)
        {
            // A click on one row's checkbox copies that row's new state to every row currently
            // selected in the grid, so several rows can be toggled at once.
            var element = (ElementsContainer)(sender as CheckBox).DataContext;
            foreach (var item in this.selectedFamiliesGrid.SelectedItems)
            {
                ((ElementsContainer)item).IsSelected = element.IsSelected;
            }
            GridDataContext.ResetContainerSelection();

            int elementsCount = 0;
            if (this.selectedFamiliesGrid.ItemsSource != null)
            {
                foreach (var item in this.selectedFamiliesGrid.ItemsSource)
                {
                    elementsCount += ((ElementsContainer)item).InstanceCount;
                }
            }

            SetStatusCount(elementsCount);
        }
        private void BtnFamilySelectALL_Click(object sender, RoutedEventArgs e)
        {
            if (selectedFamiliesGrid.ItemsSource == null)
            {
                return;
            }

            // The total passed on is the sum over all rows whatever their state, while
            // SetStatusCount computes the selected part itself; e.g. rows of 4 and 6 elements give
            // a total of 10.
            int elementsCount = 0;
            var chbox = sender as CheckBox;
            if (chbox != null)
            {
                if (true == chbox.IsChecked)
                {
                    foreach (var item in this.selectedFamiliesGrid.ItemsSource)
                    {
                        ((ElementsContainer)item).IsSelected = true;
                        elementsCount += ((ElementsContainer)item).InstanceCount;
                    }
                }
                else
                {
                    foreach(var item in this.selectedFamiliesGrid.ItemsSource)
                    {
                        ((ElementsContainer)item).IsSelected = false;
                        elementsCount += ((ElementsContainer)item).InstanceCount;
                    }
                }

                GridDataContext.ResetContainerSelection();

                SetStatusCount(elementsCount);
            }
        }

        private void selectAllContsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Both the container list and the grid source must exist; otherwise the header click
            // changes nothing.
            if (GridDataContext.Containers == null)
            {
                return;
            }

            if (containersGrid.ItemsSource == null)
            {
                return;
            }
            var chbox = sender as CheckBox;
            if (chbox != null)
            {
                if (true == chbox.IsChecked)
                {
                    foreach(var item in this.containersGrid.ItemsSource)
                    {
                        ((ContainerViewModel)item).IsSelected = true;
                    }
                }
                else
                {
                    foreach (var item in this.containersGrid.ItemsSource)
                    {
                        ((ContainerViewModel)item).IsSelected = false;
                    }
                }
            }
        }

        private void dgSelectedFamilies_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element; the flag is set only if a
            // DataGridRow is met before the parent chain ends in null.
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            while (dep != null)
            {
                if (dep is DataGridRow)
                {
                    _isGridItemSelected = true;
                    return;
                }
                dep = VisualTreeHelper.GetParent(dep);
            }
        }

        private void dgSelectedFamilies_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Cancels the menu unless a row was right-clicked and at least one row is selected;
            // clearing the flag makes each later opening depend on a fresh right-click.
            if (!_isGridItemSelected || (selectedFamiliesGrid.SelectedItems.Count == 0))
                e.Handled = true;
            _isGridItemSelected = false;

            // The notice about temporary isolate is shown once; isolateModeActive keeps it from
            // repeating on later openings.
            if (!_doc.ActiveView.CanUseTemporaryVisibilityModes())
            {
                if (!this.GridDataContext.isolateModeActive)
                {
                    this.GridDataContext.isolateModeActive = true;
                    ShowMessage.Show("Temporary isolate is not available in the active view.", CurrentMainWindow, 250);
                }
            }
        }

        private void containerCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Same pattern as the family grid: the clicked checkbox's state is copied to every
            // selected container row.
            var item = (ContainerViewModel)(sender as CheckBox).DataContext;
            foreach(var container in this.containersGrid.SelectedItems)
            {
                ((ContainerViewModel)container).IsSelected = item.IsSelected;
            }
        }

        private void btnParamValue_Click(object sender, RoutedEventArgs e)
        {
            // The value builder opens only when at least one container is checked, and the panel
            // disables itself while that window is shown; otherwise a message is shown.
            if(this.GridDataContext.GetCheckedContainers() != null)
            {
                if (this.GridDataContext.GetCheckedContainers().Any())
                {
                    if (IsLoaded)
                    {
                        _paramValueWindow = new ValueBuilderWindow(_doc, this.GridDataContext.GetCheckedContainers())
                        {
                            Owner = CurrentMainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        };
                    }

                    _paramValueWindow.Show();
                    IsEnabled = false;
                    return;
                }
            }

            bool k = ShowMessage.Show(@"You need to select subordinates 
from the list !", CurrentMainWindow, 250);
        }

        /// <summary>
        /// Do Filtering Calculations
        /// </summary>
        public void DoCalculations()
        {
            // Merged results of all containers; Dictionary.Add throws on a key that already
            // exists, so keys from different containers must not repeat.
            Dictionary<ContainerKey, ElementsContainer> filterResultsMaster = new Dictionary<ContainerKey, ElementsContainer>();

            progressBar.Reset();
            var selectedCategories = this.GridDataContext.Categories
                                     .Where(x => x.IsSelected)
                                     .Select(s => new NameIdPair<string, long>(s.Name, s.CategoryId))
                                     .ToList();

            // Iterates over a copy because AddRange on selectedCategories inside the loop would
            // otherwise break the enumeration; related categories added here are not expanded
            // again. E.g. one checked category with two related ones gives three ids.
            foreach (dynamic category in selectedCategories.ToList())
            {
                if (GridDataContext.RelatedCategories.ContainsKey(category.Id))
                {
                    IEnumerable<NameIdPair<string, long>> relatedCategories = (GridDataContext.RelatedCategories[category.Id] as List<ICategoryViewModel>)
                                                                              .Select(s => new NameIdPair<string, long>(s.Name, s.CategoryId));
                    selectedCategories.AddRange(relatedCategories);
                }
            }

            // Each checked container becomes Name, a space and Number, e.g. "Office" and "101"
            // give "Office 101".
            List<NameIdPair<string, Element>> selectedContainers = GridDataContext.Containers
                                                                     .Where(x => x.IsSelected)
                                                                     .Select(s => new NameIdPair<string, Element>(string.Concat(s.Name, " ", s.Number), s.ContainerElement))
                                                                     .ToList();

            if (!selectedCategories.Any() || !selectedContainers.Any())
            {
                string s = GridDataContext.SelectedType.Name;
                // Unless the category is "Mass" or the schedule key resource text, the name is cut
                // before its last 's', e.g. "Rooms" becomes "Room".
                s = (!s.Equals("Mass") && !s.Equals(Properties.Resources.ScheduleKeyValueParam) ? s.Substring(0, s.LastIndexOf('s')) : s);
                bool notfiy = ShowMessage.Show("Please select " + s + ".", CurrentMainWindow, 300);
                return;
            }

            // Maximum is categories × containers, e.g. 3 categories and 4 containers give 12, and
            // four ticks of 3 each reach it.
            int progressMaximum = Convert.ToInt32(selectedCategories.Count * selectedContainers.Count);
            _checkpoint = selectedCategories.Count;
            progressBar.Maximum = progressMaximum == 0 ? 1.5 : progressMaximum;

            progressBar.Value = 0;

            // Caches are initialized and the family list emptied first so results of an earlier
            // run do not mix in.
            FilterCaches.Initialize();
            GridDataContext.ClearMapping();

            // OfClass narrows docCollector itself, so the Cast sees only views; only area plans
            // with an associated level are kept and passed to every coordinate filter call.
            FilteredElementCollector docCollector = new FilteredElementCollector(_doc);
            FilteredElementCollector cat = docCollector.OfClass(typeof(View));
            List<View> areaPlans = docCollector.Cast<View>()
                                               .Where(x => x.GenLevel != null && x.ViewType == ViewType.AreaPlan)
                                               .ToList();
            foreach (var i in selectedContainers)
            {
                _categoryName = i.Name;
                // The tick runs before this container is filtered, so the label names the
                // container in progress while the percentage already counts it; e.g. the first of
                // four containers with 3 categories shows 25%.
                progressBar.Dispatcher.Invoke(new ProgressTickHandler(ChangetModelLoad), DispatcherPriority.Background);

                Dictionary<ContainerKey, ElementsContainer> filterResults = new Dictionary<ContainerKey, ElementsContainer>();

                // The filter is chosen by element kind: spatial elements and elements of two fixed
                // category ids use the coordinate filter, parts use the parts filter, and any
                // other element adds nothing.
                var spatialElement = i.Id as SpatialElement;
                if (spatialElement != null)
                {
                    filterResults = FilterCaches.GetElementsByCoordinateFilterExtended(_doc, spatialElement, selectedCategories.Select(s => s.Id).ToList(), areaPlans, Log.Instance);
                }
                else if (i.Id is Part)
                {
                    filterResults = FilterCaches.GetElementsByPartsInsideContainter(_doc, i.Id, selectedCategories.Select(s => s.Id).ToList(), Log.Instance);
                }
                else
                {
                    var familyInstance = i.Id as FamilyInstance;
                    // Family instances qualify only with this exact category id.
                    if (familyInstance != null && i.Id.Category.Id.Value == -2003400L)
                    {
                        filterResults = FilterCaches.GetElementsByCoordinateFilterExtended(_doc, familyInstance, selectedCategories.Select(s => s.Id).ToList(), areaPlans, Log.Instance);
                    }
                    else if (i.Id != null && i.Id.Category.Id.Value == -2006000L)
                    {
                        filterResults = FilterCaches.GetElementsByCoordinateFilterExtended(_doc, i.Id, selectedCategories.Select(s => s.Id).ToList(), areaPlans, Log.Instance);
                    }
                }

                foreach (var filterResult in filterResults)
                {
                    ContainerKey keyItem = filterResult.Key;
                    ElementsContainer valItem = filterResult.Value;
                    filterResultsMaster.Add(keyItem, valItem);
                }
            }

            // When the view model holds preselected elements, each container's list is cut down to
            // those ids and containers left empty are dropped; e.g. a container holding ids 5, 6,
            // 7 with only 6 preselected keeps 6, and one holding only 7 disappears.
            Dictionary<ContainerKey, ElementsContainer> filteredResults = new Dictionary<ContainerKey, ElementsContainer>();
            if (GridDataContext.ElementsPassFromLevelsTab.Count > 0)
            {
                List<ContainerKey> zeroRemover = new List<ContainerKey>();
                foreach(var item in filterResultsMaster)
                {
                    filteredResults.Add(item.Key, item.Value);

                    List<ContainedElement> notSelected = new List<ContainedElement>();
                    foreach (ContainedElement element in item.Value.ContainedElements)
                    {
                        if (!GridDataContext.ElementsPassFromLevelsTab.Select(x => x.Id.Value).ToList().Contains(element.ElementId))
                        {
                            notSelected.Add(element);
                        }
                    }

                    // Removal happens after the scan because removing from Elements while
                    // enumerating it would throw.
                    notSelected.ForEach(x => filteredResults[item.Key].ContainedElements.Remove(x));

                    if (filteredResults[item.Key].ContainedElements.Count == 0)
                    {
                        zeroRemover.Add(item.Key);
                    }
                }

                //remove containers that has zero count
                foreach(var key in zeroRemover)
                {
                    bool r = filteredResults.Remove(key);
                }

                filterResultsMaster.Clear();
                // The narrowed results replace the merged ones before they reach the view model.
                filterResultsMaster = new Dictionary<ContainerKey, ElementsContainer>(filteredResults);
            }

            // The family rows are the mappings the view model holds.
            GridDataContext.PopulateMapping(filterResultsMaster);

            progressBar.Text = "0%";
            progressBar.Value = 0;

            // When the filters produced reports they are shown, and closing the window empties
            // Reports; otherwise a completion message appears.
            if (FilterCaches.Reports.Any())
            {
                ReportsWindow reportWin = new ReportsWindow(FilterCaches.Reports);
                reportWin.Owner = CurrentMainWindow;
                reportWin.OnClose += () => FilterCaches.Reports.Clear();
                reportWin.Show();
            }

            else
            {
                CompletedMessage.LoadMessage(this.CurrentMainWindow);
            }
        }

        /// <summary>
        /// Change values in progress bar
        /// </summary>
        private delegate void ProgressTickHandler();
        private void ChangetModelLoad()
        {

            CustomProgressBar _currentProgressBar = this.progressBar;
            // Adds one container's share to Value and formats the ratio with no decimals, e.g.
            // Value 6 of Maximum 12 gives "50% - Office 101".
            _currentProgressBar.Value = _currentProgressBar.Value + this._checkpoint;
            string percentValue = string.Format("{0:0}", this.progressBar.Value * 100 / this.progressBar.Maximum);
            this.progressBar.Text = string.Concat(
                percentValue, "% - ",
                this._categoryName);
        }

        /// <summary>
        /// Set Current count on the Status Bar
        /// </summary>
        public void SetStatusCount(int total = 0)
        {
            int tmpElCount = 0;
            // A family grid without a source counts as having no rows; tmpElCount is the sum
            // over selected rows only.
            foreach(var item in this.selectedFamiliesGrid.ItemsSource ?? Enumerable.Empty<object>())
            {
                var eCont = (ElementsContainer)item;
                if(eCont.IsSelected)
                {
                    tmpElCount += eCont.InstanceCount;
                }
            }

            // A zero total is replaced by the same selected-only sum, so both numbers of the
            // status line match.
            if (total == 0)
            {
                foreach (var item in this.selectedFamiliesGrid.ItemsSource ?? Enumerable.Empty<object>())
                {
                    var eCont = (ElementsContainer)item;
                    if (eCont.IsSelected)
                    {
                        total += eCont.InstanceCount;
                    }
                }
            }

            // TaskTitle receives the total as the first argument and the selected sum as the
            // second.
            this.GridDataContext.FilterStatus = string.Format(Properties.Resources.TaskTitle, total, tmpElCount);
        }

        /// <summary>
        /// Reset all to init state.
        /// </summary>
        public void Reset()
        {
            // View model and caches are cleared first, then the header checkboxes, category
            // checkboxes, progress bar and status line return to their initial values.
            this.GridDataContext.ResetControls();
            FilterCaches.Initialize();

            selectAllFamiliesCheckBox.IsChecked = false;
            selectAllContainersCheckBox.IsChecked = false;

            this.categoryNavigator.Reset();

            progressBar.Reset();

            this.GridDataContext.FilterStatus = string.Format(Properties.Resources.TaskTitle, 0, 0);
        }

        private void ContainersDG_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // CustomSort needs a ListCollectionView, which the default view of the bound list is
            // cast to.
            var view = CollectionViewSource.GetDefaultView(this.containersGrid.ItemsSource) as ListCollectionView;

            if (e.Column != null && e.Column.Header.ToString().Equals(Properties.Resources.OwnerEWT))
            {
                // The two columns matched by header text get custom comparers; an ascending column
                // switches to descending, and any other state, including an unsorted column,
                // becomes ascending.
                if (e.Column.SortDirection == ListSortDirection.Ascending)
                {
                    view.CustomSort = new ContainerLabelComparer(false);
                    e.Column.SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    view.CustomSort = new ContainerLabelComparer(true);
                    e.Column.SortDirection = ListSortDirection.Ascending;
                }

                // Handled stops the grid's own sort from overriding the custom comparer; other
                // columns fall through to the default sort.
                e.Handled = true;
                return;
            }

            if(e.Column != null && e.Column.Header.ToString().Equals(Properties.Resources.ElemTrgEWT))
            {
                if (e.Column.SortDirection == ListSortDirection.Ascending)
                {
                    view.CustomSort = new ContainerNameComparer(false);
                    e.Column.SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    view.CustomSort = new ContainerNameComparer(true);
                    e.Column.SortDirection = ListSortDirection.Ascending;
                }

                e.Handled = true;
            }
        }

        private void ContainsCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Records a use under the host window's title and gives the panel focus.
            this.NotifyLoaded();
            Focus();
        }

        /// <summary>
        /// The main window's progress bar, which the calculation advances.
        /// </summary>
        public void ProgressBarInit(CustomProgressBar bar) => progressBar = bar;

        /// <summary>
        /// The main window's Calculate (through MappingEventHandler): the contained elements of the
        /// checked containers.
        /// </summary>
        public void UpdateSelectedOptions() => DoCalculations();

        /// <summary>
        /// After a calculation the family grid starts at its first row.
        /// </summary>
        public int SelectedIndex
        {
            get => selectedFamiliesGrid.SelectedIndex;
            set => selectedFamiliesGrid.SelectedIndex = value;
        }

        public bool SetSelectedItemByDefault { get; set; }

        /// <summary>
        /// The main window's Reset of the tab.
        /// </summary>
        public void ClearMepTree() => Reset();

        /// <summary>
        /// The main window's Apply: the contained elements of the checked rows are selected.
        /// </summary>
        public void Apply() => GridDataContext.Select();

        /// <summary>
        /// The tab's mappings, for the main window's Set Values.
        /// </summary>
        public ContainsControlViewModel Mep => GridDataContext;

        /// <summary>
        /// The main window comes back while the tab shows: the status line and the isolate toggle
        /// follow the model and the view again.
        /// </summary>
        public void UpdateMep()
        {
            GridDataContext.MappingsCollection?.Refresh();
            GridDataContext.InitializeContainersView();
            GridDataContext.EnableIsolateElements();
        }
    }
}
