/*
 * Keeps a list of the model's ParameterFilterElement rule filters for the window and reacts to
 * item checks, category picks and model changes. The constructor stores itself in the static
 * _instance, subscribes its handlers on the shared EventAggregator and hooks a document-change
 * callback, and UnsubscribeFromNotifiers later releases those same subscriptions. Init builds
 * SelectableItems from a FilteredElementCollector, and OnDocumentChanged then adds newly created
 * filters and drops deleted ones. Checked items and categories fill SelectedItems, and its checked
 * collections that have elements supply the ids for isolate, section box, selection and hand-off
 * to another tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Interfaces;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;

public class RuleFiltersViewModel : CommonViewModel
{
    #region Properties And Public Fields
    /// <summary>
    /// Set by the constructor so that the static UnsubscribeFromNotifiers can reach the live
    /// instance; while it is null there is nothing to unsubscribe.
    /// </summary>
    private static RuleFiltersViewModel _instance;

    private static int _currentTab;

    /// <summary>
    /// Static, so every instance and caller share one value; the accessors store and return it with
    /// no checks.
    /// </summary>
    public static int CurrentTab
    {
        get
        {
            return _currentTab;
        }
        set
        {
            _currentTab = value;
        }
    }
    #endregion
    #region Constructor
    public RuleFiltersViewModel(Autodesk.Revit.UI.UIDocument uidoc, Window wnd) : base(uidoc, wnd)
    {
        // Assigned before subscribing, so UnsubscribeFromNotifiers later targets this same object.
        _instance = this;
        CommonDataTemplateSelector.Create(this, DataTemplateResources.GetRuleFilterTemplates());
        // Each subscription is keyed by this instance, the payload type and a Context value, and
        // the Unsubscribe calls repeat that triple, so any subscription added here needs a
        // matching line there.
        EventAggregator.Instance.Subscribe<SelectionItem>(this, FilterItemChecked, Context.FilterItemChecked);
        EventAggregator.Instance.Subscribe<SelectionItem>(this, FilterItemUnChecked, Context.FilterItemUnChecked);
        EventAggregator.Instance.Subscribe<int>(this, OnVisualizeButtonClicked, Context.VisualizeButtonClicked);
        EventAggregator.Instance.Subscribe<int>(this, OnFilterPassedFromSelectionsManager, Context.FilterPassedFromSelectionsManager);
        EventAggregator.Instance.Subscribe<CategoryViewModel>(this, CategorySelected, Context.FilterCategoryChecked);
        EventAggregator.Instance.Subscribe<CategoryViewModel>(this, CategoryUnselected, Context.FilterCategoryUnhecked);
        EventAggregator.Instance.Subscribe<object>(this, OnInvalidFilterItem, Context.InvalidFilterItem);
        // Routes the platform's document-change notifications, tied to wnd, into
        // OnDocumentChanged.
        RevitEventWrapperForSelectionTab.Create(wnd, OnDocumentChanged);
    }
    #endregion
    #region Notification Subscribing/Unsubscribing

    public static void UnsubscribeFromNotifiers()
    {
        if (_instance is null)
            return;

        EventAggregator.Instance.Unsubscribe<SelectionItem>(_instance, Context.FilterItemChecked);
        EventAggregator.Instance.Unsubscribe<SelectionItem>(_instance, Context.FilterItemUnChecked);
        EventAggregator.Instance.Unsubscribe<int>(_instance, Context.VisualizeButtonClicked);
        EventAggregator.Instance.Unsubscribe<int>(_instance, Context.FilterPassedFromSelectionsManager);
        EventAggregator.Instance.Unsubscribe<CategoryViewModel>(_instance, Context.FilterCategoryChecked);
        EventAggregator.Instance.Unsubscribe<CategoryViewModel>(_instance, Context.FilterCategoryUnhecked);
        EventAggregator.Instance.Unsubscribe<object>(_instance, Context.InvalidFilterItem);
        _instance = RuleFilterHolder.RuleFilters;
    }
    #endregion
    #region RevitEventWrapperForSelectionTab
    private void OnDocumentChanged(object sender, EventArgs e)
    {
        // Stops when the document is gone or no longer valid, because the collector below would
        // fail on it.
        if (_document is null || !_document.IsValidObject)
            return;

        int num1 = SelectedTabIndex;
        // True only for tab index 2; index 1 and every other index give false. The flag is passed
        // to GetElementsByParameterFilterId, and Init uses the same mapping.
        bool flag = num1 switch
        {
            1 => false,
            2 => true,
            _ => false
        };

        // Gathers every ParameterFilterElement in the document on each change; the select _
        // projection returns each element unchanged.
        IEnumerator<ParameterFilterElement> enumerator = (from _ in new FilteredElementCollector(_document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>() select _).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                ParameterFilterElement elem2 = enumerator.Current;
                // Matches on the integer id, so a filter that is already listed is not added
                // twice. Only new filters are built and announced through NewRuleFilterCreated.
                // For example, if ids 10 and 12 are listed and the document holds 10, 11 and 12,
                // only 11 is added.
                if (!SelectableItems.Any((item) => item.SelectionElement.ElementId.IntegerValue == elem2.Id.IntegerValue))
                {
                    SelectableItems.Add(AlneNexRevitUtils.GetElementsByParameterFilterId(_uidocument, elem2, flag));
                    EventAggregator.Instance.Publish<ParameterFilterElement>(elem2, Context.NewRuleFilterCreated);
                }
            }
        }
        finally { enumerator?.Dispose(); }

        bool flag1 = false;
        // Works on a ToList snapshot, because removing from SelectableItems while enumerating it
        // directly would invalidate the enumerator.
        IEnumerator<RuleBasedFiltersItem> enumerator1 = SelectableItems.OfType<RuleBasedFiltersItem>().ToList().GetEnumerator();
        try
        {
            while (enumerator1.MoveNext())
            {
                RuleBasedFiltersItem selectionsItem = enumerator1.Current;
                // A filter deleted from the model reports IsValidObject as false, so its item is
                // dropped.
                if (!selectionsItem.ParamsFilter.IsValidObject)
                {
                    SelectableItems.Remove(selectionsItem);
                    flag1 = true;
                }
            }
        }
        finally { enumerator1?.Dispose(); }

        // The section box is closed only when at least one item was removed.
        if (flag1)
            AlneNexRevitUtils.CloseSectionBox(this);

        // The counter is refreshed on every valid change, even when nothing was added or removed.
        AlneNexRevitUtils.UpdateTotalCounter(this);
    }
    #endregion
    #region Overrides
    public override void Init()
    {
        AlneNexRevitUtils.RideThenCloseSectionBox(this);
        int num1 = SelectedTabIndex;
        bool flag = num1 switch
        {
            1 => false,
            2 => true,
            _ => false
        };
        // Outside tab 2 the list is always rebuilt from the document and sorted by Name.
        if (!flag)
        {
            SelectableItems = (from _ in new FilteredElementCollector(_document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                               select AlneNexRevitUtils.GetElementsByParameterFilterId(_uidocument, _, flag) into elem
                               orderby elem.Name
                               select elem).ToExtendedObservableCollectionFromCollection();
        }
        else
        {
            // On tab 2 the list is cached per active view. It is rebuilt only when the active view
            // id differs from _lastActiveView and is otherwise reused. For example, view 300
            // followed by view 300 reuses the list, while view 301 rebuilds it and records 301.
            if (_lastActiveView != _document.ActiveView.Id.Value)
            {
                SelectableItems = _lastActiveViewSelectionItems = (from _ in new FilteredElementCollector(_document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                                                                   select AlneNexRevitUtils.GetElementsByParameterFilterId(_uidocument, _, flag) into elem
                                                                   orderby elem.Name
                                                                   select elem).ToExtendedObservableCollectionFromCollection();
                // Recorded after the rebuild, so the next Init compares against this view.
                _lastActiveView = _document.ActiveView.Id.Value;
            }
            else
            {
                SelectableItems = _lastActiveViewSelectionItems;
            }
        }

        TotalFilteredElements = SelectableItems.GetChangedItems();
        ICollectionView _collectionViewSource = FilterViewSource;
        // Attaches SelectionItemsFilter so the list view shows only the items that pass it.
        _collectionViewSource.Filter += SelectionItemsFilter;
    }

    [BindableMethod("CategoryUnselected")]
    public override void CategoryUnselected(CategoryViewModel cat)
    {
        // Takes from cat the SelectedItems collections that belong to it; ExceptSelected is then
        // rebuilt from SelectedItems minus the collections cat still holds.
        cat.RemoveCollections(SelectedItems.Where((elementsBundle) => elementsBundle.Category == cat));
        IEnumerable<ElementsCollection> _allSelection = SelectedItems.Except(cat.ElementsCollections);
        ExceptSelected = _allSelection.IterateGroups();
        TotalFilteredElements = SelectedItems.GetChangedItems();
        ICollectionView _collectionViewSource = ElementsViewSource;
        _collectionViewSource.Filter += MatchesElementsSearch;
        AlneNexRevitUtils.UpdateTotalCounter(this);
        // The visualized count restarts at 0 after any category change.
        VisualizedItemsCount = 0;
    }

    private void OnInvalidFilterItem(object item)
    {
        // The section box is closed before WaitingFilteredSelectionTask runs.
        AlneNexRevitUtils.CloseSectionBox(this);
        AlneNexRevitUtils.WaitingFilteredSelectionTask(this);
    }

    [BindableMethod("CategorySelected")]
    public override void CategorySelected(CategoryViewModel cat)
    {
        // Adds every collection of cat with no duplicate check.
        foreach (ElementsCollection item1 in cat.ElementsCollections)
        {
            ElementsCollection _selectionCollection = item1;
            SelectedItems.Add(_selectionCollection);
        }

        // Sorts by Name, then Subcategory, then Group before grouping.
        ExceptSelected = SelectedItems.OrderBy((ElementsCollection x) => x.Name).ThenBy((ElementsCollection x) => x.Subcategory).ThenBy((ElementsCollection x) => x.Group).IterateGroups();
        TotalFilteredElements = SelectedItems.GetChangedItems();
        ICollectionView _collectionViewSource = ElementsViewSource;
        _collectionViewSource.Filter += MatchesElementsSearch;
        AlneNexRevitUtils.UpdateTotalCounter(this);
        VisualizedItemsCount = 0;
    }
    #endregion
    #region Actions
    private void OnFilterPassedFromSelectionsManager(int filterIndex)
    {
        // filterIndex is compared with the element id's integer value, so the payload is an
        // element id and not a list position. The first match wins, and no match does nothing.
        ISelectionItem dynamicItem = SelectableItems.FirstOrDefault((selectionsBundle) => selectionsBundle.SelectionElement.ElementId.IntegerValue == filterIndex);
        // Only unchecked items change, so repeated passes of the same filter do not notify again.
        if (dynamicItem is not null && !dynamicItem.IsChecked)
        {
            dynamicItem.IsChecked = true;
            // Notifies after IsChecked is set, so subscribers see the checked state.
            dynamicItem.NotifyChecked();
        }
    }

    private void OnVisualizeButtonClicked(int tab)
    {
        // Acts only when the published value is 5; every other value is ignored.
        if (tab != 5)
            return;

        // The sequence is deferred, so element lookups run again each time it is enumerated, both
        // here in Any and by subscribers.
        IEnumerable<Autodesk.Revit.DB.Element> _elementCollection = SelectedItems.Where((c) => c.IsChecked && c.HasElements).SelectMany(GetCollectionElements);
        if (_elementCollection.Any())
            EventAggregator.Instance.Publish<IEnumerable<Autodesk.Revit.DB.Element>>(_elementCollection, Context.ElementsPassedFromOtherTab);
    }

    [BindableMethod("SectionBox")]
    public void SectionBox(Window wnd)
    {
        // Materialized with ToList before it goes to RideSectionBox.
        List<Autodesk.Revit.DB.Element> elements = SelectedItems.Where((c) => c.IsChecked && c.HasElements).SelectMany(GetSectionBoxElements).ToList();
        AlneNexRevitUtils.RideSectionBox("OneFilter", _uidocument, SectionBoxPluginOpened.FromPlugin, SectionBoxSettings.Current, elements, wnd);
    }

    [BindableMethod("Isolate")]
    public void Isolate(Window owner)
    {
        // Set to RuleFilters before the isolate call, which receives the same ControlType.
        WindowAndInstructionIso.Init(ControlType.RuleFilters);
        // Only checked collections that have elements contribute ids.
        List<ElementId> elementsColl = SelectedItems.Where((selectionEntry) => selectionEntry.IsChecked && selectionEntry.HasElements).SelectMany((selectionEntry) => selectionEntry.Elements).ToList();
        AlneNexRevitUtils.RideIsolateByCategory(this, owner, elementsColl, ControlType.RuleFilters);
    }
    #endregion
    #region Check
    [BindableMethod("FilterItemUnChecked")]
    public void FilterItemUnChecked(SelectionItem item)
    {
        // Items without ElementData are ignored.
        if (item.ElementData is null)
            return;

        RemoveVisualizedItem(item);
        // Only categories that contain at least one element are shown.
        VisualizedCategories = _dynamicCategoriesDictionary.Values.Where((category) => category.ContainingElements.Any()).IterateGroups();
        TotalFilteredElements = SelectedItems.GetChangedItems();
        ICollectionView _collectionViewSource = CategoriesViewSource;
        _collectionViewSource.Filter += MatchesCategorySearch;
        // Sorts the category view by Name, ascending.
        CategoriesViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        AlneNexRevitUtils.RefreshSectionBoxButtons(this);
    }

    [BindableMethod("FilterItemChecked")]
    public void FilterItemChecked(SelectionItem item)
    {
        if (item.ElementData is null)
            return;

        AddVisualizedItem(item);
        VisualizedCategories = _dynamicCategoriesDictionary.Values.Where((category) => category.ContainingElements.Any()).IterateGroups();
        TotalFilteredElements = SelectedItems.GetChangedItems();
        ICollectionView _collectionViewSource = CategoriesViewSource;
        _collectionViewSource.Filter += MatchesCategorySearch;
        CategoriesViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        AlneNexRevitUtils.RefreshSectionBoxButtons(this);
    }

    public override void IsolationFinished()
    {
        // With no elements, both section-box flags are cleared. With elements but no checked
        // collection, neither flag changes.
        if (!AlneNexRevitUtils.HasElements(_uidocument))
        {
            ShowAndCloseSectionBoxButtons = false;
            ShowSectionBoxes = false;
        }
        else
        {
            bool _anyItemsLeft = SelectedItems.Any((bundle) => bundle.IsChecked && bundle.HasElements);
            if (_anyItemsLeft)
            {
                // ShowSectionBoxes then follows whether the active view has an active section box.
                bool _isBoxActive = AlneNexRevitUtils.IsSectionBoxActive(_uidocument.ActiveView);
                if (_isBoxActive)
                {
                    ShowSectionBoxes = true;
                    return;
                }
                else
                {
                    ShowSectionBoxes = false;
                    return;
                }
            }
        }
    }
    #endregion
    #region Helpers
    protected override List<ElementId> GetSelectedElements(Window wnd)
    {
        List<ElementId> _elementIds = SelectedItems.Where((item) => item.IsChecked && item.HasElements).SelectMany((elementsCollection) => elementsCollection.Elements).ToList();
        // When no ids qualify, LocateWpfAndClose runs with 250.0; otherwise the radio-button
        // states are reset and a message is shown. The list is returned either way.
        if (_elementIds.Count is 0)
        {
            _ = AlneNexRevitUtils.LocateWpfAndClose(AlneNexRevitUtils.ScheduleRadioButtonStates(), MainTabViewModel, 250.0);
            return _elementIds;
        }

        AlneNexRevitUtils.ResetAllRadioButtonStatesAndShowMessage(Context.NoButtonsAreActive.Convert(_uidocument), DataTemplateResources.SelectionMessage);
        return _elementIds;
    }

    /// <summary>
    /// Resolves each id through _document.GetElement, which gives null for an id that is not in the
    /// document.
    /// </summary>
    private IEnumerable<Autodesk.Revit.DB.Element> GetCollectionElements(ElementsCollection _selectionsBundle)
        => _selectionsBundle.Elements.Select(GetElement);
    private Autodesk.Revit.DB.Element GetElement(ElementId _) => _document.GetElement(_);

    /// <summary>
    /// Does the same lookup as GetCollectionElements, but feeds the section-box path.
    /// </summary>
    private IEnumerable<Autodesk.Revit.DB.Element> GetSectionBoxElements(ElementsCollection _selectionsBundle)
        => _selectionsBundle.Elements.Select(GetSectionBoxElement);
    private Autodesk.Revit.DB.Element GetSectionBoxElement(ElementId _) => _document.GetElement(_);
    #endregion
}
