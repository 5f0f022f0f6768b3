/*
 * Lists the elements of the Revit document in checkable groups and drives select, show, isolate
 * and export on the checked or highlighted groups. Elements reach the list in three steps.
 * Selection items are checked, and each one's elements are added to the category view models in
 * _dynamicCategoriesDictionary. PopulateElementsCollections then turns the checked, visible
 * categories into ElementsCollections grouped by category, family and type. Each list is a WPF
 * collection view whose filter predicate sets IsVisible on every row as it runs, and the actions,
 * select-all toggles and status counts act only on visible rows. Isolation alternates through
 * _adding and runs as a command raised on a shared external event handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit.Comparers;
using AlneNex.One.SheetGen;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Windows;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Interfaces;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;

public partial class CommonViewModel : ControlViewModel
{
    /// <summary>
    /// True while the next isolate action should isolate. False while a temporary isolate made here
    /// is active, so that the next action undoes it. OnIsolationTaskFinished flips it after each
    /// command.
    /// </summary>
    private bool _adding = true;
    /// <summary>
    /// Set by a right mouse press and cleared on every context menu opening, so only menus opened
    /// by a right click can be suppressed.
    /// </summary>
    private bool _hasRightClicked;
    /// <summary>
    /// Static, so one builder is shared by all instances until ResetCache clears it.
    /// </summary>
    private static CategoryFilterBuilder _cache;
    private string _selectionLabel;
    private int _elementsOption;
    private ObservableCollection<ElementsCollection> _elementsCollections;
    private string _isolateMenuItemLabel;
    private string _elementsSearchText;
    private IList<ElementsCollection> _highlightedCollections;
    private ICollectionView _collections;
    private ObservableCollection<ISelectionItem> _selectionItems;
    private ICollectionView _selectionItemsView;
    private bool _allSelectionItemsSelected;
    private bool _allCategoriesSelected;
    protected ObservableCollection<CategoryViewModel> _categories;
    /// <summary>
    /// Category view models keyed by category id. PopulateItem and UnpopulateItem look categories
    /// up by the same subcategory id, with -1 for elements that have no category.
    /// </summary>
    protected Dictionary<long, CategoryViewModel> _dynamicCategoriesDictionary;
    private string _selectionItemsSearchText;
    private bool _hideUncheckedSelectionItems;
    private ObservableCollection<DropDownItemViewModel> _filterItemsFilterSource;
    private DropDownItemViewModel _selectedFilter;
    protected ObservableCollection<ISelectionItem> _lastActiveViewSelectionItems;
    private Dictionary<string, object> _categoriesFilterSource;
    private Dictionary<string, object> _categoriesFilterSelectedItems;
    private bool _hideUncheckedCats;
    private string _categoriesSearchText;
    private ICollectionView _categoriesView;
    /// <summary>
    /// Starts at -1, so the first activation while ElementsOption is 2 always runs the refresh.
    /// </summary>
    protected long _lastActiveView = -1L;

    /// <summary>
    /// The two filter sources are filled here, so SelectedFilter and CategoriesFilterSelectedItems,
    /// which the filter predicates read without null checks, are set before any view is filtered.
    /// </summary>
    public CommonViewModel(UIDocument uidoc, Window wnd) : base(uidoc)
    {
        CurrentWnd = wnd;
        // The window's Activated event drives OnControlActivated, which notices when the user has
        // switched views in the model.
        CurrentWnd.Activated += OnControlActivated;
        ElementsOption = 1;
        ElementsCollections = [];
        InitFilterItemsSource();
        InitCategoriesFilterSource();
        ToggleSelectionControls();
    }

    /// <summary>
    /// The window the tab sits in: owner of its messages and progress window.
    /// </summary>
    protected Window CurrentWnd { get; set; }

    public CommandBase ExportActionChangedCommand => new(ExportActionChangedM, null);

    #region SELECTION_ITEMS

    public ObservableCollection<ISelectionItem> SelectionItems
    {
        get => _selectionItems;
        set
        {
            _selectionItems = value;
            OnPropertyChanged(() => SelectionItems);
        }
    }

    public ICollectionView SelectionItemsView
    {
        get => _selectionItemsView;
        set
        {
            _selectionItemsView = value;
            OnPropertyChanged(() => SelectionItemsView);
        }
    }

    public bool AllSelectionItemsSelected
    {
        get => _allSelectionItemsSelected;
        set
        {
            _allSelectionItemsSelected = value;
            OnPropertyChanged(() => AllSelectionItemsSelected);
        }
    }

    public bool AllCategoriesSelected
    {
        get => _allCategoriesSelected;
        set
        {
            _allCategoriesSelected = value;
            OnPropertyChanged(() => AllCategoriesSelected);
        }
    }

    public string IsolateMenuItemLabel
    {
        get => _isolateMenuItemLabel;
        set
        {
            _isolateMenuItemLabel = value;
            OnPropertyChanged(() => IsolateMenuItemLabel);
        }
    }

    #endregion

    #region ELEMENTS

    public ObservableCollection<ElementsCollection> ElementsCollections
    {
        get => _elementsCollections;
        set
        {
            _elementsCollections = value;
            OnPropertyChanged(() => ElementsCollections);
        }
    }

    public ICollectionView Collections
    {
        get => _collections;
        set
        {
            _collections = value;
            OnPropertyChanged(() => Collections);
        }
    }

    public ObservableCollection<CategoryViewModel> Categories
    {
        get => _categories;
        set
        {
            _categories = value;
            OnPropertyChanged(() => Categories);
        }
    }

    public string ElementsSearchText
    {
        get => _elementsSearchText;
        set
        {
            _elementsSearchText = value;
            OnPropertyChanged(() => ElementsSearchText);
        }
    }

    public string SelectionItemsSearchText
    {
        get => _selectionItemsSearchText;
        set
        {
            _selectionItemsSearchText = value;
            OnPropertyChanged(() => SelectionItemsSearchText);
        }
    }

    public string CategoriesSearchText
    {
        get => _categoriesSearchText;
        set
        {
            _categoriesSearchText = value;
            OnPropertyChanged(() => CategoriesSearchText);
        }
    }

    public int ElementsOption
    {
        get => _elementsOption;
        set
        {
            _elementsOption = value;
            OnPropertyChanged();
        }
    }

    public string SelectionLabel
    {
        get => _selectionLabel;
        set
        {
            _selectionLabel = value;
            OnPropertyChanged(() => SelectionLabel);
        }
    }

    public IList<ElementsCollection> HighlightedCollections
    {
        get => _highlightedCollections;
        set
        {
            _highlightedCollections = value;
            OnPropertyChanged(() => HighlightedCollections);
        }
    }

    public bool HideUncheckedSelectionItemsChecked
    {
        get => _hideUncheckedSelectionItems;
        set
        {
            _hideUncheckedSelectionItems = value;
            OnPropertyChanged(() => HideUncheckedSelectionItemsChecked);
        }
    }

    public ObservableCollection<DropDownItemViewModel> FilterItemsFilterSource
    {
        get => _filterItemsFilterSource;
        set
        {
            _filterItemsFilterSource = value;
            OnPropertyChanged(() => FilterItemsFilterSource);
        }
    }

    public DropDownItemViewModel SelectedFilter
    {
        get => _selectedFilter;
        set
        {
            _selectedFilter = value;
            OnPropertyChanged(() => SelectedFilter);
        }
    }

    public Dictionary<string, object> CategoriesFilterSource
    {
        get => _categoriesFilterSource;
        set
        {
            _categoriesFilterSource = value;
            OnPropertyChanged(() => CategoriesFilterSource);
        }
    }

    public Dictionary<string, object> CategoriesFilterSelectedItems
    {
        get => _categoriesFilterSelectedItems;
        set
        {
            _categoriesFilterSelectedItems = value;
            OnPropertyChanged(() => CategoriesFilterSelectedItems);
        }
    }

    public bool HideUncheckedCatsChecked
    {
        get => _hideUncheckedCats;
        set
        {
            _hideUncheckedCats = value;
            OnPropertyChanged(() => HideUncheckedCatsChecked);
        }
    }

    public ICollectionView CategoriesView
    {
        get => _categoriesView;
        set
        {
            _categoriesView = value;
            OnPropertyChanged(() => CategoriesView);
        }
    }

    #endregion

    /// <summary>
    /// Gathers the element ids of every checked and visible collection into one Revit selection. An
    /// empty result shows a message instead of clearing the selection, and any exception from the
    /// API is reported through SelectionLabels.
    /// </summary>
    public void Select()
    {
        var selectedElementIds = new List<ElementId>();
        var checkedCollections = ElementsCollections.Where(p => p.IsSelected && p.PassedFilter).ToList();
        foreach (var elementsCollection in checkedCollections) selectedElementIds.AddRange(elementsCollection.Elements);

        try
        {
            if (selectedElementIds.Count > 0)
                _uidocument.Selection.SetElementIds(selectedElementIds);
            else
                ShowMessage.Show(LangDictOF.PleaseSelectAtLeastOneElementToApply, CurrentWnd, 250d);
        }
        catch (Exception e)
        {
            SelectionLabels.ShowMessage(e);
        }
    }

    /// <summary>
    /// Runs only when ElementsOption is 2. It refreshes the enabled options through ActionsHelper
    /// when the active view's id differs from the last one recorded, then records the new id so
    /// repeated activations in the same view do nothing.
    /// </summary>
    private void OnControlActivated(object o, EventArgs e)
    {
        if (ElementsOption != 2) return;
        if (_lastActiveView != _document.ActiveView.Id.Value)
        {
            ToggleSelectionControls();
            _lastActiveView = _document.ActiveView.Id.Value;
        }
    }

    /// <summary>
    /// Because _cache is static, it is built from the document of the first instance to call Init
    /// and is reused by later instances until ResetCache is called. The dictionary itself is
    /// rebuilt from the cache on every Init.
    /// </summary>
    public virtual void Init()
    {
        Categories = new ObservableCollection<CategoryViewModel>();
        _cache ??= new CategoryFilterBuilder(_document);
        _dynamicCategoriesDictionary = _cache.Categories.ToDictionary(p => p.CategoryId, q => q);
    }

    #region COMMANDS

    [BindableMethod]
    public void ElementsOptionChanged()
    {
        ToggleSelectionControls();
        ClearView();
        Init();
    }

    /// <summary>
    /// Maps the chosen export action to the two flags passed to ElementIdMapping.Export: Csv sets
    /// the first, GoogleDrive the second, and Excel neither. Only checked, visible collections are
    /// exported.
    /// </summary>
    private void ExportActionChangedM()
    {
        var selectedColl = ElementsCollections.Where(p => p.IsSelected && p.PassedFilter);
        switch (SelectedExportAction.Action)
        {
            case ExportAction.Excel:
                ElementIdMapping.Export(_document, selectedColl, false, false);
                break;
            case ExportAction.Csv:
                ElementIdMapping.Export(_document, selectedColl, true, false);
                break;
            case ExportAction.GoogleDrive:
                ElementIdMapping.Export(_document, selectedColl, false, true);
                break;
            case ExportAction.None:
                break;
        }

        // The dropdown is put back to the first export action after every pick, including None.
        SelectedExportAction = ExportActions.First();
    }

    /// <summary>
    /// Empties the category and element lists, disables the option and OK controls, and unchecks
    /// every concrete SelectionItem.
    /// </summary>
    public void ClearView()
    {
        Categories?.Clear();
        ElementsCollections?.Clear();
        Collections?.Refresh();
        ToggleSelectionControls();
        if (SelectionItems != null)
            foreach (SelectionItem selectionItem in SelectionItems.OfType<SelectionItem>())
                selectionItem.IsSelected = false;
        if (Categories != null)
            foreach (var catsViewModel in Categories)
                catsViewModel.IsSelected = false;
    }

    /// <summary>
    /// BySelectedCategories is added first, so it becomes the default filter.
    /// </summary>
    private void InitFilterItemsSource()
    {
        var filterItems = new ObservableCollection<DropDownItemViewModel>();
        filterItems.Add(new DropDownItemViewModel(FilterElementsValue.BySelectedCategories));
        filterItems.Add(new DropDownItemViewModel(FilterElementsValue.ByCheckedSelectionItems));
        FilterItemsFilterSource = filterItems;
        SelectedFilter = FilterItemsFilterSource.First();
    }

    /// <summary>
    /// Export, show, isolate and select are enabled together only when at least one visible
    /// collection is checked. Select is also turned off whenever SelectionLabels.IsValidObject
    /// rejects the UI document, whatever the checks are.
    /// </summary>
    public void ToggleSelectionControls()
    {
        if (ElementsCollections == null || !ElementsCollections.Any(p => p.IsSelected && p.PassedFilter))
        {
            ExportToExcelEnabled = false;
            SectionBoxEnabled = false;
            IsolateEnabled = false;
            SaveSelectionEnabled = false;
        }
        else
        {
            ExportToExcelEnabled = true;
            SectionBoxEnabled = true;
            IsolateEnabled = true;
            SaveSelectionEnabled = true;
        }

        if (!SelectionLabels.IsValidObject(_uidocument))
        {
            SaveSelectionEnabled = false;
        }
    }

    /// <summary>
    /// Filter predicate for the selection-item tree, applied in three stages. Under
    /// ByCheckedSelectionItems only items whose IsSelected is set pass. Then the name must contain
    /// the search text, when there is any. Then, if hiding unchecked items, the item must be
    /// checked. Non-SelectionItem rows are always hidden.
    /// </summary>
    public bool SelectionItemsFilter(object o)
    {
        var selectionItem = o as SelectionItem;
        if (selectionItem == null) return false;
        var res = false;
        if (SelectedFilter.Name == FilterElementsValue.ByCheckedSelectionItems)
        {
            if (selectionItem.IsSelected)
                res = true;
            else
                res = false;
        }
        else
        {
            res = true;
        }

        if (res)
            res = string.IsNullOrEmpty(SelectionItemsSearchText) || selectionItem.Name.ContainsIgnoreCase(SelectionItemsSearchText);

        if (res)
        {
            if (HideUncheckedSelectionItemsChecked)
                res = selectionItem.IsSelected;
            else
                res = true;
        }

        // The predicate records its result on the item, because SelectAllSelectionItems later acts
        // only on items with IsVisible set.
        selectionItem.FilterPassed = res;
        return res;
    }

    public void Reset()
    {
        ClearView();
        Init();
        ToggleSelectionControls();
        // ElementsOption goes back to 1 after data is collected again, the same value the
        // constructor sets.
        ElementsOption = 1;
    }

    public static void ResetCache()
    {
        _cache = null;
    }

    [BindableMethod]
    public void RefreshSelectionItems()
    {
        if (SelectionItemsView == null) return;
        CollectionViewSource.GetDefaultView(SelectionItemsView).Refresh();
    }

    [BindableMethod]
    public void RefreshCategories()
    {
        if (CategoriesView == null) return;
        CollectionViewSource.GetDefaultView(CategoriesView).Refresh();
    }

    /// <summary>
    /// Checking all visible items runs under a modal progress window, because each item may have to
    /// collect its elements and add them to the categories. Unchecking just clears the flags.
    /// Either path returns early when nothing would change. Afterwards the category list is rebuilt
    /// from every category that holds elements, with a new filtered view sorted by name.
    /// </summary>
    [BindableMethod]
    public void SelectAllSelectionItems()
    {
        if (SelectionItems == null) return;
        var elements = SelectionItems.Where(p => p.FilterPassed).ToList();
        var checkedV = elements.All(p => p.IsSelected);
        if (AllSelectionItemsSelected)
        {
            // All() is true on an empty list, so an empty visible set returns here and the
            // progress routine never sees zero items.
            if (checkedV) return;
            var progress = new CollcetiongElementsProgress();
            progress.Owner = CurrentWnd;
            progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            progress.CollectingAction += () => CheckSelectionItemsWithProgress(progress, elements);
            progress.ShowDialog();
        }
        else
        {
            if (elements.All(p => !p.IsSelected)) return;
            foreach (var sel in elements.OfType<SelectionItem>()) sel.IsSelected = AllSelectionItemsSelected;
            ToggleSelectionControls();
        }

        // Categories gets a new collection and view rather than a refresh, so the search filter
        // and sort are attached again each time.
        Categories = new ObservableCollection<CategoryViewModel>(
            _dynamicCategoriesDictionary.Values.Where(p => p.Elements.Any()));
        CategoriesView = CollectionViewSource.GetDefaultView(Categories);
        CategoriesView.Filter += MatchesCategorySearch;
        CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
    }

    /// <summary>
    /// Percent is processed * 100 / total with integer division, and processed starts at 1. For 40
    /// items the first report is 1 * 100 / 40 = 2, and if the first chunk held 10 items the next
    /// report is 11 * 100 / 40 = 27. The second argument to ChunkBy is 10 for more than 20 items,
    /// otherwise 5. Cancellation is checked after each chunk and after each item.
    /// </summary>
    private void CheckSelectionItemsWithProgress(CollcetiongElementsProgress progress, List<ISelectionItem> elements)
    {
        var processed = 1;
        var denominator = elements.Count > 20 ? 10 : 5;
        var total = elements.Count;
        foreach (var select in elements.Chunk(denominator).Select(chunk => chunk.ToList()))
        {
            var percentProcessed = processed * 100 / total;
            progress.TrackProgress(percentProcessed);
            CheckSelectionItemsChunk(progress, ref processed, select);
            if (progress.IsCancelled) return;
        }
    }

    /// <summary>
    /// processed is passed by ref, so the outer loop's percentage counts the items handled inside
    /// each chunk.
    /// </summary>
    private void CheckSelectionItemsChunk(CollcetiongElementsProgress progress, ref int processed,
        List<ISelectionItem> select)
    {
        foreach (var sel in select.OfType<SelectionItem>())
        {
            sel.IsSelected = AllSelectionItemsSelected;
            // Elements are collected only when the item has none yet, so items already collected
            // are not fetched again before being added to their categories.
            if (sel.Elements == null) sel.PopulateElements();
            PopulateItem(sel);
            processed = processed + 1;
            if (progress.IsCancelled) return;
        }
    }

    /// <summary>
    /// Acts only on visible categories and leaves any category already in the target state
    /// untouched, so only real changes are written to Checked.
    /// </summary>
    [BindableMethod]
    public void SelectAllCategories()
    {
        if (Categories == null) return;
        var visibleCats = Categories.Where(p => p.FilterPassed);
        if (AllCategoriesSelected)
        {
            if (visibleCats.All(p => p.IsSelected)) return;
            foreach (var cat in visibleCats)
                if (!cat.IsSelected) cat.IsSelected = true;
        }
        else
        {
            if (visibleCats.All(p => p.IsSelected == false)) return;
            foreach (var cat in visibleCats)
                if (cat.IsSelected) cat.IsSelected = false;
        }
    }

    /// <summary>
    /// Does nothing here; derived classes can override it to react when a category is unchecked.
    /// </summary>
    public virtual void CategoryUnselected(CategoryViewModel cat)
    {
    }

    /// <summary>
    /// Does nothing here; derived classes can override it to react when a category is checked.
    /// </summary>
    public virtual void CategorySelected(CategoryViewModel cat)
    {
    }

    /// <summary>
    /// Gathers the elements of the checked, visible categories, removes duplicates with
    /// ElementComparer so an element in two categories counts once, and groups them by type id.
    /// Each element then gets a key of its subcategory name and id, its type name and its family
    /// name. Elements whose type id does not resolve to an ElementType get "N/A" for both type and
    /// family. Elements with equal keys share one collection, so grouping follows how CollectionKey
    /// compares.
    /// </summary>
    public void PopulateElementsCollections()
    {
        var checkedV = Categories.Where(p => p.IsSelected && p.FilterPassed);
        var res = checkedV.SelectMany(p => p.Elements.Keys).Distinct(new ElementComparer()).GroupBy(r => r.GetTypeId())
            .ToDictionary(p => p.Key, q => q.ToList());

        var dictionary = new Dictionary<CollectionKey, List<Element>>();
        foreach (var pair in res)
        {
            var type = _document.GetElement(pair.Key) as ElementType;

            foreach (var elem in pair.Value)
            {
                var elemCat = elem.Category?.GetParentCategory();
                var filterKey = new CollectionKey();
                var defaultValue = elemCat?.Name ?? elem.Name;
                filterKey.CategoryName = defaultValue;
                // -1 marks elements with no category, the same value the populate methods use.
                filterKey.CategoryId = elemCat?.Id.Value ?? -1L;
                var defaultValueType = type?.Name ?? "N/A";
                filterKey.TypeName = defaultValueType;
                var defaultValueFam = type?.FamilyName ?? "N/A";
                filterKey.FamilyName = defaultValueFam;

                if (!dictionary.ContainsKey(filterKey))
                {
                    var newlist = new List<Element>();
                    newlist.Add(elem);
                    dictionary.Add(filterKey, newlist);
                }
                else
                {
                    dictionary[filterKey].Add(elem);
                }
            }
        }

        // Collections are sorted by category, then family, then type before being wrapped in a new
        // view, and the elements search filter is attached to that new view.
        var orderedCollections = dictionary.Select(p => new ElementsCollection(_document, p.Key.CategoryName,
                p.Key.CategoryId, p.Value.Select(q => q.Id)))
            .OrderBy(q => q.CategoryName).ThenBy(m => m.FamilyName).ThenBy(n => n.TypeName);
        ElementsCollections = new ObservableCollection<ElementsCollection>(orderedCollections);
        Collections = CollectionViewSource.GetDefaultView(ElementsCollections);
        Collections.Filter += MatchesElementsSearch;
        ToggleSelectionControls();
        SetStatusCount();
    }

    /// <summary>
    /// Every category gets a fresh empty dictionary using ElementComparer, so later additions match
    /// elements the same way as before.
    /// </summary>
    public void UnpopulateAllItems()
    {
        foreach (var dictionaryPair in _dynamicCategoriesDictionary)
            dictionaryPair.Value.Elements = new Dictionary<Element, int>(new ElementComparer());
    }

    /// <summary>
    /// The reverse of PopulateItem: removes the item's elements from their categories, grouped the
    /// same way. Categories missing from the dictionary, or stored as null, are skipped.
    /// </summary>
    public void UnpopulateItem(SelectionItem item)
    {
        if (item.Elements == null) return;
        var res = item.Elements.GroupBy(r => r.Category?.GetParentCategory()?.Id.Value ?? -1L).
            ToDictionary(
                    p => p.Key,
                    q => q.ToList()
                );

        foreach (var pair in res)
        {
            if (!_dynamicCategoriesDictionary.ContainsKey(pair.Key)) continue;
            if (_dynamicCategoriesDictionary[pair.Key] == null) continue;
            foreach (var elem in pair.Value) _dynamicCategoriesDictionary[pair.Key].Remove(elem);
        }
    }

    /// <summary>
    /// Groups the item's elements by subcategory id, with -1 when an element has no category, and
    /// adds each group to the matching category view model. Elements whose category is not in
    /// _dynamicCategoriesDictionary are skipped, as are items whose elements were never collected.
    /// </summary>
    public void PopulateItem(SelectionItem item)
    {
        if (item.Elements == null) return;
        var res = item.Elements.GroupBy(r => r.Category?.GetParentCategory()?.Id.Value ?? -1L).
            ToDictionary(
                p => p.Key,
                q => q.ToList()
            );

        foreach (var pair in res)
        {
            if (!_dynamicCategoriesDictionary.ContainsKey(pair.Key)) continue;
            if (_dynamicCategoriesDictionary[pair.Key] == null) continue;
            foreach (var elem in pair.Value) _dynamicCategoriesDictionary[pair.Key].Add(elem);
        }
    }

    /// <summary>
    /// Copies the clicked checkbox's state to every highlighted row, so checking one of several
    /// selected rows checks them all. The total passed on is the element count of all visible
    /// collections.
    /// </summary>
    [BindableMethod]
    public void CollectionSelected(object sender)
    {
        var collSelected = (sender as System.Windows.Controls.CheckBox).DataContext as ElementsCollection;
        foreach (var elementsCollection in HighlightedCollections)
            elementsCollection.IsSelected = collSelected.IsSelected;
        var total = 0;
        foreach (var elementsCollection in ElementsCollections.Where(p => p.PassedFilter))
            total += elementsCollection.InstanceCount;
        ToggleSelectionControls();
        SetStatusCount(total);
    }

    /// <summary>
    /// Counts the elements in visible, checked collections as the enabled figure. A total of 0
    /// means it is computed from all visible collections, so passing 0 explicitly acts like the
    /// default. For example, visible collections of 5 elements (checked) and 3 elements (unchecked)
    /// give total 8 and enabled 5.
    /// </summary>
    public void SetStatusCount(int total = 0)
    {
        var enabledCount = 0;

        var enabledItems = ElementsCollections.Where(p => p.PassedFilter);
        foreach (var collection in enabledItems)
            if (collection.IsSelected)
                enabledCount += collection.InstanceCount;

        if (total == 0)
            foreach (var collection in enabledItems)
                total += collection.InstanceCount;

        StatusText = string.Format(locals_helper.locals.status_details, total, enabledCount);
    }

    [BindableMethod]
    public void MouseRightButtonDown()
    {
        _hasRightClicked = true;
    }

    /// <summary>
    /// A right click with no rows under it (count 0) suppresses the menu. If the view no longer has
    /// a temporary hide or isolate active while _adding still says it does, the state and menu
    /// label are put back to isolate mode.
    /// </summary>
    [BindableMethod]
    public void ContextMenuOpening(ContextMenuEventArgs e, int count)
    {
        if (_hasRightClicked)
            if (count == 0)
                e.Handled = true;
        _hasRightClicked = false;
        if (!_document.ActiveView.IsTemporaryHideIsolateActive() && !_adding)
        {
            _adding = true;
            IsolateMenuItemLabel = locals_helper.locals.label_hide_selection_only;
        }
    }

    /// <summary>
    /// Stores the search text, then refreshes the grid's view so MatchesElementsSearch runs again
    /// and resets IsVisible. The controls and counts are updated afterwards because they read
    /// IsVisible. A grid without items does nothing.
    /// </summary>
    [BindableMethod]
    public void SearchTextChanged(WatermarkTextBox searchBox, DataGrid dg)
    {
        if (dg.ItemsSource == null) return;
        ElementsSearchText = searchBox.Text;
        CollectionViewSource.GetDefaultView(dg.ItemsSource).Refresh();
        ToggleSelectionControls();
        SetStatusCount();
    }

    [BindableMethod]
    public void SelectionItemsSearchTextChanged(WatermarkTextBox searchBox, TreeView tv)
    {
        if (tv.ItemsSource == null) return;
        SelectionItemsSearchText = searchBox.Text;
        CollectionViewSource.GetDefaultView(tv.ItemsSource).Refresh();
        ToggleSelectionControls();
        SetStatusCount();
    }

    [BindableMethod]
    public void CatsSearchTextChanged(WatermarkTextBox searchBox, TreeView tv)
    {
        if (tv.ItemsSource == null) return;
        CategoriesSearchText = searchBox.Text;
        CollectionViewSource.GetDefaultView(tv.ItemsSource).Refresh();
        ToggleSelectionControls();
        SetStatusCount();
    }

    /// <summary>
    /// A collection matches when its family, category or type contains the search text. Empty text
    /// shows every collection.
    /// </summary>
    internal bool MatchesElementsSearch(object o)
    {
        var collection = o as ElementsCollection;
        if (collection == null) return false;
        var res = true;
        if (!string.IsNullOrEmpty(ElementsSearchText))
            res = collection.FamilyName.ContainsIgnoreCase(ElementsSearchText) ||
                  collection.CategoryName.ContainsIgnoreCase(ElementsSearchText) ||
                  collection.TypeName.ContainsIgnoreCase(ElementsSearchText);

        collection.PassedFilter = res;
        return res;
    }

    /// <summary>
    /// The selected discipline values are the "All" string plus integer discipline codes. "All" is
    /// removed and the codes become strings to compare with GetDisciplines. For example, selecting
    /// All and Architecture leaves only Architecture's code, so only categories reporting that
    /// discipline pass. With only the All entry selected, no code remains and every category is
    /// hidden. Search text and the hide-unchecked option then narrow the result further.
    /// </summary>
    internal bool MatchesCategorySearch(object o)
    {
        var selectionItem = o as CategoryViewModel;
        if (selectionItem == null) return false;
        var disciplineIds = new List<string>();
        var lis = CategoriesFilterSelectedItems.Values.ToList();
        if (lis.Contains("All")) lis.Remove("All");

        foreach (var id in lis)
        {
            // Every value left after removing "All" must be a boxed int, as
            // InitCategoriesFilterSource stores them, or this cast throws.
            var disciplineId = (int)id;
            disciplineIds.Add(disciplineId.ToString());
        }

        var res = false;
        if (selectionItem.CategoryType.Any(p => disciplineIds.Contains(p)))
            res = true;

        if (res)
            if (!string.IsNullOrEmpty(CategoriesSearchText))
                res = selectionItem.Name.ContainsIgnoreCase(CategoriesSearchText);

        if (res) res = HideUncheckedCatsChecked ? selectionItem.IsSelected : true;

        selectionItem.FilterPassed = res;
        return res;
    }

    #endregion

    #region HELPERS

    /// <summary>
    /// Builds the discipline dropdown keyed by localized label. The value is "All" for the first
    /// entry and the integer enum value for the others. Enum values without a case are left out.
    /// Labels must be distinct, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    private void InitCategoriesFilterSource()
    {
        var disciplines = new Dictionary<string, object>();
        disciplines.Add($"<{locals_helper.locals.model_all_word}>", "All");
        foreach (var dis in Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToList())
            switch (dis)
            {
                case Disciplines.Architecture:
                    disciplines.Add(locals_helper.locals.label_architecture, (int)dis);
                    break;
                case Disciplines.Structure:
                    disciplines.Add(locals_helper.locals.label_structural, (int)dis);
                    break;
                case Disciplines.Mechanical:
                    disciplines.Add(locals_helper.locals.label_hvac, (int)dis);
                    break;
                case Disciplines.Electrical:
                    disciplines.Add(locals_helper.locals.label_electrical, (int)dis);
                    break;
                case Disciplines.Piping:
                    disciplines.Add(locals_helper.locals.label_plumbing, (int)dis);
                    break;
                case Disciplines.Infrastructure:
                    disciplines.Add(locals_helper.locals.label_infrastructure, (int)dis);
                    break;
                case Disciplines.General:
                    disciplines.Add(locals_helper.locals.label_other, (int)dis);
                    break;
            }

        CategoriesFilterSource = disciplines;
        // The selected items start as a copy of the full source, so every discipline is selected
        // at first.
        CategoriesFilterSelectedItems = new Dictionary<string, object>(disciplines);
    }

    /// <summary>
    /// Selects the highlighted collections' elements and asks Revit to show them. Nothing happens
    /// when they hold no elements, and API exceptions are reported.
    /// </summary>
    [BindableMethod]
    public void ShowHighlightedItems(object selectedItems)
    {
        var selectedElementIds = new List<ElementId>();
        foreach (var sel in (selectedItems as System.Collections.IList)!)
        {
            var selectionItem = sel as ElementsCollection;
            selectedElementIds.AddRange(selectionItem.Elements);
        }

        try
        {
            if (selectedElementIds.Count > 0)
            {
                _uidocument.Selection.SetElementIds(selectedElementIds);
                _uidocument.ShowElements(selectedElementIds);
            }
        }
        catch (Exception e)
        {
            SelectionLabels.ShowMessage(e);
        }
    }

    /// <summary>
    /// Works in two modes chosen by _adding. When isolating, it first ends any temporary hide or
    /// isolate in the active view. Ids for which ContainsCarriageReturn is true are dropped and
    /// mentioned in the message. The rest go to an IsolateViewCommand run through the shared
    /// external event. When no ids remain, only a prompt is shown. When not isolating, a
    /// DisableTemporaryIsolateCommand is raised instead.
    /// </summary>
    [BindableMethod]
    public void IsolateHighlightedItems(object selectedItems)
    {
        if (_adding)
        {
            if (_document.ActiveView.IsTemporaryHideIsolateActive())
                _document.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
            var selectedElementIds = selectedItems as System.Collections.IList;
            var ids = new List<ElementId>();
            foreach (var sel in selectedElementIds!)
                ids.AddRange((sel as ElementsCollection).Elements);
            var specialIds = ids.Where(ContainsCarriageReturn).ToList();
            ids = ids.Except(specialIds).ToList();
            var message = string.Empty;
            if (specialIds.Count > 0)
            {
                message += $"{locals_helper.locals.label_ids_with_line_break} ";
                // Setting ids to null when every id was dropped routes control to the prompt below
                // rather than to the isolate command.
                if (ids.Count == 0) ids = null;
            }

            if (ids != null && ids.Count > 0)
            {
                if (specialIds.Count > 0) ShowMessage.Show(message, MessageBoxButtons.OK);
                var isolateCommand = new IsolateViewCommand();
                isolateCommand.Elements = ids;
                GeneralFunction.RaiseEvent(RevitApplication.EventHandler, isolateCommand);
                // Both commands report back through OnIsolationTaskFinished, which flips _adding
                // only once the command finishes, not when it is raised.
                isolateCommand.TaskFinished += OnIsolationTaskFinished;
                RevitApplication.EventHandler.Raise();
                return;
            }

            message = string.Concat(message, locals_helper.locals.label_select_prompt);
            ShowMessage.Show(message, CurrentWnd, MessageBoxButtons.OK);
            return;
        }

        var command = new DisableTemporaryIsolateCommand();
        GeneralFunction.RaiseEvent(RevitApplication.EventHandler, command);
        command.TaskFinished += OnIsolationTaskFinished;
        RevitApplication.EventHandler.Raise();
    }

    /// <summary>
    /// Whether the element of the id has a carriage return in its name.
    /// </summary>
    private bool ContainsCarriageReturn(ElementId id) => _document.GetElement(id)?.Name?.Contains('\r') == true;

    /// <summary>
    /// After isolating, _adding becomes false and the menu label offers to reset the view. After
    /// the reset it becomes true again and the label offers isolation.
    /// </summary>
    private void OnIsolationTaskFinished()
    {
        _adding = !_adding;
        if (_adding)
            IsolateMenuItemLabel = locals_helper.locals.label_hide_selection_only;
        else
            IsolateMenuItemLabel = locals_helper.locals.resetViewBasesFilterText_header;
    }

    /// <summary>
    /// Same as ShowHighlightedItems but only changes the selection, without showing the elements.
    /// An empty result does nothing.
    /// </summary>
    [BindableMethod]
    public void SelectHighlightedItems(object selectedItems)
    {
        var selectedElementIds = new List<ElementId>();
        foreach (var sel in (selectedItems as System.Collections.IList)!)
        {
            var selectionItem = sel as ElementsCollection;
            selectedElementIds.AddRange(selectionItem.Elements);
        }

        try
        {
            if (selectedElementIds.Count > 0) _uidocument.Selection.SetElementIds(selectedElementIds);
        }
        catch (Exception e)
        {
            SelectionLabels.ShowMessage(e);
        }
    }

    /// <summary>
    /// Sets Checked, not visibility, of every visible collection to res, summing their element
    /// counts for the status total.
    /// </summary>
    internal void SetCollectionsVisibility(bool res)
    {
        var total = 0;
        var enabledItems = ElementsCollections.Where(p => p.PassedFilter);
        foreach (var selection in enabledItems)
        {
            selection.IsSelected = res;
            total += selection.InstanceCount;
        }

        ToggleSelectionControls();
        SetStatusCount(total);
    }
    #endregion
}
