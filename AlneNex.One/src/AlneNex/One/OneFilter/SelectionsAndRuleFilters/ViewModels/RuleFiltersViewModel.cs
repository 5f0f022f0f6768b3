/*
 * Keeps a list of the model's ParameterFilterElement rule filters for the window and reacts to
 * item checks, category picks and model changes. The constructor stores itself in the static
 * _instance, subscribes its handlers on the shared EventAggregator and hooks a document-change
 * callback, and UnsubscribeFromNotifiers later releases those same subscriptions. Init builds
 * SelectionItems from a FilteredElementCollector, and OnDocumentChanged then adds newly created
 * filters and drops deleted ones. Checked items and categories fill ElementsCollections, and its checked
 * collections that have elements supply the ids for isolate, section box, selection and hand-off
 * to another tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Interfaces;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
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
        Init();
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
        // The tab is built when first shown, after a filter picked in the Selections Manager switched to it.
        PendingSelection.Take(Context.FilterPassedFromSelectionsManager)?.Apply();
        // Routes the document-change notifications into OnDocumentChanged until wnd closes.
        _uidocument.Application.Application.DocumentChanged += OnDocumentChanged;
        wnd.Closed += (_, _) => _uidocument.Application.Application.DocumentChanged -= OnDocumentChanged;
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
        _instance = null;
    }
    #endregion
    #region RevitEventWrapperForSelectionTab
    private void OnDocumentChanged(object sender, EventArgs e)
    {
        // Stops when the document is gone or no longer valid, because the collector below would
        // fail on it.
        if (_document is null || !_document.IsValidObject)
            return;

        // True only for tab index 2; index 1 and every other index give false. The flag is passed
        // to each new row, and Init uses the same mapping.
        bool isActiveView = ElementsOption switch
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
                ParameterFilterElement filterElement = enumerator.Current;
                // Matches on the integer id, so a filter that is already listed is not added
                // twice. Only new filters are built and announced through NewRuleFilterCreated.
                // For example, if ids 10 and 12 are listed and the document holds 10, 11 and 12,
                // only 11 is added.
                if (!SelectionItems.Any((item) => item.Id == filterElement.Id.Value))
                {
                    SelectionItems.Add(new RuleBasedFiltersItem(_uidocument, filterElement, isActiveView));
                    EventAggregator.Instance.Publish<ParameterFilterElement>(filterElement, Context.NewRuleFilterCreated);
                }
            }
        }
        finally { enumerator?.Dispose(); }

        bool anyRemoved = false;
        // Works on a ToList snapshot, because removing from SelectionItems while enumerating it
        // directly would invalidate the enumerator.
        IEnumerator<RuleBasedFiltersItem> enumerator1 = SelectionItems.OfType<RuleBasedFiltersItem>().ToList().GetEnumerator();
        try
        {
            while (enumerator1.MoveNext())
            {
                RuleBasedFiltersItem selectionsItem = enumerator1.Current;
                // A filter deleted from the model reports IsValidObject as false, so its item is
                // dropped.
                if (!selectionsItem.FilterElement.IsValidObject)
                {
                    SelectionItems.Remove(selectionsItem);
                    anyRemoved = true;
                }
            }
        }
        finally { enumerator1?.Dispose(); }

        // The isolate button is disabled only when at least one item was removed.
        if (anyRemoved)
            IsolateEnabled = false;

        // The counter is refreshed on every valid change, even when nothing was added or removed.
        ToggleSelectionControls();
    }
    #endregion
    #region Overrides
    public override void Init()
    {
        base.Init();
        bool isActiveView = ElementsOption switch
        {
            1 => false,
            2 => true,
            _ => false
        };
        // Outside tab 2 the list is always rebuilt from the document and sorted by Name, and the
        // tab-2 cache is dropped.
        if (!isActiveView)
        {
            SelectionItems = new ObservableCollection<ISelectionItem>(from _ in new FilteredElementCollector(_document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                               select new RuleBasedFiltersItem(_uidocument, _, isActiveView) into elem
                               orderby elem.Name
                               select elem);
            _lastActiveViewSelectionItems = null;
        }
        else
        {
            // On tab 2 the list is cached per active view. It is rebuilt when no cached list exists
            // or the active view id differs from _lastActiveView and is otherwise reused. For
            // example, view 300 followed by view 300 reuses the list, while view 301 rebuilds it and
            // records 301.
            if (_lastActiveViewSelectionItems == null || _lastActiveView != _document.ActiveView.Id.Value)
            {
                SelectionItems = _lastActiveViewSelectionItems = new ObservableCollection<ISelectionItem>(from _ in new FilteredElementCollector(_document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                                                                   select new RuleBasedFiltersItem(_uidocument, _, isActiveView) into elem
                                                                   orderby elem.Name
                                                                   select elem);
                // Recorded after the rebuild, so the next Init compares against this view.
                _lastActiveView = _document.ActiveView.Id.Value;
            }
            else
            {
                SelectionItems = _lastActiveViewSelectionItems;
            }
        }

        SelectionItemsView = CollectionViewSource.GetDefaultView(SelectionItems);
        // Attaches SelectionItemsFilter so the list view shows only the items that pass it.
        SelectionItemsView.Filter += SelectionItemsFilter;
    }

    [BindableMethod("CategoryUnselected")]
    public override void CategoryUnselected(CategoryViewModel cat)
    {
        // Keeps in cat the collections that belong to it; the collections are then rebuilt
        // without them.
        cat.Collections = ElementsCollections.Where((elementsBundle) => elementsBundle.CategoryId == cat.CategoryId);
        ElementsCollections = new ObservableCollection<ElementsCollection>(ElementsCollections.Except(cat.Collections));
        Collections = CollectionViewSource.GetDefaultView(ElementsCollections);
        Collections.Filter += MatchesElementsSearch;
        ToggleSelectionControls();
        // The visualized count restarts at 0 after any category change.
        SetStatusCount(0);
    }

    private void OnInvalidFilterItem(object item)
    {
        // Both isolate flags are cleared.
        IsolateEnabled = false;
        IsolateChecked = false;
    }

    [BindableMethod("CategorySelected")]
    public override void CategorySelected(CategoryViewModel cat)
    {
        // Rebuilds the collections from the checked categories' elements.
        PopulateElementsCollections();

        // Sorts by category, then family, then type.
        ElementsCollections = new ObservableCollection<ElementsCollection>(ElementsCollections.OrderBy((ElementsCollection x) => x.CategoryName).ThenBy((ElementsCollection x) => x.FamilyName).ThenBy((ElementsCollection x) => x.TypeName));
        Collections = CollectionViewSource.GetDefaultView(ElementsCollections);
        Collections.Filter += MatchesElementsSearch;
        ToggleSelectionControls();
        SetStatusCount(0);
    }
    #endregion
    #region Actions
    private void OnFilterPassedFromSelectionsManager(int filterIndex)
    {
        // filterIndex is compared with the element id's integer value, so the payload is an
        // element id and not a list position. The first match wins, and no match does nothing.
        ISelectionItem dynamicItem = SelectionItems.FirstOrDefault((selectionsBundle) => selectionsBundle.Id == filterIndex);
        // Only unchecked items change, so repeated passes of the same filter do not notify again.
        if (dynamicItem is not null && !dynamicItem.IsSelected)
        {
            dynamicItem.IsSelected = true;
            // Notifies after IsChecked is set, so subscribers see the checked state.
            dynamicItem.ItemSelected();
        }
    }

    private void OnVisualizeButtonClicked(int tab)
    {
        // Acts only when the published value is 5; every other value is ignored.
        if (tab != 5)
            return;

        // The sequence is deferred, so element lookups run again each time it is enumerated, both
        // here in Any and by subscribers.
        IEnumerable<Autodesk.Revit.DB.Element> _elementCollection = ElementsCollections.Where((c) => c.IsSelected && c.PassedFilter).SelectMany(GetCollectionElements);
        if (_elementCollection.Any())
            EventAggregator.Instance.Publish<IEnumerable<Autodesk.Revit.DB.Element>>(_elementCollection, Context.ElementsPassedFromOtherTab);
    }

    [BindableMethod("SectionBox")]
    public void SectionBox(Window wnd)
    {
        // Materialized with ToList before it goes to RideSectionBox.
        List<Autodesk.Revit.DB.Element> elements = ElementsCollections.Where((c) => c.IsSelected && c.PassedFilter).SelectMany(GetSectionBoxElements).ToList();
        SectionBoxManager.ShowSectionBox("OneFilter", _uidocument, SectionBoxPluginOpened.FromPlugin, Log.Instance, elements, wnd);
    }

    [BindableMethod("Isolate")]
    public void Isolate(Window owner)
    {
        // Set to RuleFilters before the isolate call, which receives the same ControlType.
        IsolationSource = ControlType.RuleFilters;
        // Only checked collections that have elements contribute ids.
        List<ElementId> elementsColl = ElementsCollections.Where((selectionEntry) => selectionEntry.IsSelected && selectionEntry.PassedFilter).SelectMany((selectionEntry) => selectionEntry.Elements).ToList();
        Isolate(owner, elementsColl, ControlType.RuleFilters);
    }
    #endregion
    #region Check
    [BindableMethod("FilterItemUnChecked")]
    public void FilterItemUnChecked(SelectionItem item)
    {
        // Items without ElementData are ignored.
        if (item.Elements is null)
            return;

        UnpopulateItem(item);
        // Only categories that contain at least one element are shown.
        Categories = new ObservableCollection<CategoryViewModel>(_dynamicCategoriesDictionary.Values.Where((category) => category.Elements.Any()));
        CategoriesView = CollectionViewSource.GetDefaultView(Categories);
        CategoriesView.Filter += MatchesCategorySearch;
        // Sorts the category view by Name, ascending.
        CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        ToggleSelectionControls();
    }

    [BindableMethod("FilterItemChecked")]
    public void FilterItemChecked(SelectionItem item)
    {
        if (item.Elements is null)
            return;

        PopulateItem(item);
        Categories = new ObservableCollection<CategoryViewModel>(_dynamicCategoriesDictionary.Values.Where((category) => category.Elements.Any()));
        CategoriesView = CollectionViewSource.GetDefaultView(Categories);
        CategoriesView.Filter += MatchesCategorySearch;
        CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        ToggleSelectionControls();
    }

    public override void IsolationFinished()
    {
        // With nothing isolated, both isolate flags are cleared. With an isolation but no checked
        // collection, neither flag changes.
        if (!SelectionLabels.IsIsolated(_uidocument))
        {
            IsolateEnabled = false;
            IsolateChecked = false;
        }
        else
        {
            bool _anyItemsLeft = ElementsCollections.Any((bundle) => bundle.IsSelected && bundle.PassedFilter);
            if (_anyItemsLeft)
            {
                // IsolateChecked then follows whether the active view has a temporary isolation.
                bool _isBoxActive = _uidocument.ActiveView.IsTemporaryHideIsolateActive();
                if (_isBoxActive)
                {
                    IsolateChecked = true;
                    return;
                }
                else
                {
                    IsolateChecked = false;
                    return;
                }
            }
        }
    }
    #endregion
    #region Helpers
    protected override List<ElementId> GetSelectedElements(Window wnd)
    {
        List<ElementId> _elementIds = ElementsCollections.Where((item) => item.IsSelected && item.PassedFilter).SelectMany((elementsCollection) => elementsCollection.Elements).ToList();
        // When no ids qualify, a message is shown. The list is returned either way.
        if (_elementIds.Count is 0)
        {
            ShowMessage.Show(LangDictOF.PleaseSelectAtLeastOneElementToApply, CurrentWnd, 250.0);
            return _elementIds;
        }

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
