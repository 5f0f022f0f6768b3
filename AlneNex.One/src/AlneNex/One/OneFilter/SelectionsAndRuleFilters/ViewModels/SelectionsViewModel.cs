/*
 * Lists the document's saved selection filter elements, lets the user check selections and
 * categories, and gathers the resulting element collections for section box, isolate and hand-off
 * to another tab. The constructor stores the new instance in a static field and subscribes nine
 * handlers on the EventAggregator singleton. UnsubscribeFromNotifiers removes exactly those
 * subscriptions through that static field. Init builds SelectionItems and reuses a cached list
 * while view-selection mode is on and the active view is unchanged. Checking categories rebuilds
 * ElementsCollections, and its checked, valid entries feed SectionBox, Isolate,
 * GetSelectedElements and the visualize hand-off.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels
{
    public class SelectionsViewModel : CommonViewModel
    {
        /// <summary>
        /// Holds the most recently constructed instance. A second construction overwrites it, so
        /// UnsubscribeFromNotifiers can only reach the newest one.
        /// </summary>
        private static SelectionsViewModel _ueSelectionsViewModel;

        /// <summary>
        /// Every Subscribe here is paired with an Unsubscribe of the same payload type and Context
        /// channel in UnsubscribeFromNotifiers. A subscription added here without its partner there
        /// stays registered after teardown.
        /// </summary>
        public SelectionsViewModel(UIDocument uidoc, Window wnd) : base(uidoc, wnd)
        {
            _ueSelectionsViewModel = this;
            Init();

            EventAggregator.Instance.Subscribe<SelectionItem>(this, SelectionItemChecked, Context.SelectionItemChecked);
            EventAggregator.Instance.Subscribe<SelectionItem>(this, SelectionItemUnChecked, Context.SelectionItemUnChecked);

            EventAggregator.Instance.Subscribe<int>(this, OnVisualizeButtonClicked, Context.VisualizeButtonClicked);
            EventAggregator.Instance.Subscribe<int>(this, OnSelectionPassedFromSelectionsManager, Context.SelectionPassedFromSelectionsManager);

            EventAggregator.Instance.Subscribe<CategoryViewModel>(this, CategorySelected, Context.SelectionCategoryChecked);
            EventAggregator.Instance.Subscribe<CategoryViewModel>(this, CategoryUnselected, Context.SelectionCategoryUnchecked);

            EventAggregator.Instance.Subscribe<object>(this, OnInvalidSelectionItem, Context.InvalidSelectionItem);

            EventAggregator.Instance.Subscribe<SelectionInfo>(this, OnNewSavedSelectionCreated, Context.NewSavedSelectionCreated);
            EventAggregator.Instance.Subscribe<SelectionInfo>(this, OnSavedSelectionUpdated, Context.SavedSelectionUpdated);

            wnd.Closed += OnWindowClosed;
        }

        /// <summary>
        /// Sets the toolbar's enabled flags once more when the window closes.
        /// </summary>
        private void OnWindowClosed(object? sender, EventArgs e)
        {
            ToggleSelectionControls();
        }

        /// <summary>
        /// Does nothing when no instance is stored. Because the field is reset to null at the end,
        /// a second call is a no-op.
        /// </summary>
        public static void UnsubscribeFromNotifiers()
        {
            if (_ueSelectionsViewModel != null)
            {
                EventAggregator.Instance.Unsubscribe<SelectionItem>(_ueSelectionsViewModel, Context.SelectionItemChecked);
                EventAggregator.Instance.Unsubscribe<SelectionItem>(_ueSelectionsViewModel, Context.SelectionItemUnChecked);

                EventAggregator.Instance.Unsubscribe<int>(_ueSelectionsViewModel, Context.VisualizeButtonClicked);
                EventAggregator.Instance.Unsubscribe<int>(_ueSelectionsViewModel, Context.SelectionPassedFromSelectionsManager);

                EventAggregator.Instance.Unsubscribe<CategoryViewModel>(_ueSelectionsViewModel, Context.SelectionCategoryChecked);
                EventAggregator.Instance.Unsubscribe<CategoryViewModel>(_ueSelectionsViewModel, Context.SelectionCategoryUnchecked);

                EventAggregator.Instance.Unsubscribe<object>(_ueSelectionsViewModel, Context.InvalidSelectionItem);

                EventAggregator.Instance.Unsubscribe<SelectionInfo>(_ueSelectionsViewModel, Context.NewSavedSelectionCreated);
                EventAggregator.Instance.Unsubscribe<SelectionInfo>(_ueSelectionsViewModel, Context.SavedSelectionUpdated);

                _ueSelectionsViewModel = null;
            }
        }

        public override void Init()
        {
            base.Init();

            // Only a BlockCommand result of 2 turns view-selection mode on. For example, 0, 1 or
            // any other value gives false, and a fresh list is then built on every Init.
            bool viewSelectionIsEnabled = ElementsOption switch
            {
                0 => false,
                1 => false,
                2 => true,
                _ => false,
            };

            if (!viewSelectionIsEnabled)
            {
                // Outside view-selection mode the cache is not read and is dropped, so every item
                // is recreated from the document's SelectionFilterElements.
                SelectionItems = new ObservableCollection<ISelectionItem>(SelectionLabels.GetCollector<SelectionFilterElement>(_document).Cast<SelectionFilterElement>().Select(x => new SavedSelectionItem(_uidocument, x, viewSelectionIsEnabled)));
                _lastActiveViewSelectionItems = null;
            }
            else
            {
                // In view-selection mode the list is rebuilt only when no cached list exists or the
                // active view id differs from the last one seen. Otherwise the same collection
                // instance and its item objects are reused, so their state carries over between
                // Init calls.
                if (_lastActiveViewSelectionItems == null || _lastActiveView != _document.ActiveView.Id.Value)
                {
                    SelectionItems = _lastActiveViewSelectionItems = new ObservableCollection<ISelectionItem>(SelectionLabels.GetCollector<SelectionFilterElement>(_document).Cast<SelectionFilterElement>().Select(x => new SavedSelectionItem(_uidocument, x, viewSelectionIsEnabled)));
                    // The view id is recorded after the rebuild, so the next Init in the same view
                    // takes the reuse branch.
                    _lastActiveView = _document.ActiveView.Id.Value;
                }
                else
                {
                    SelectionItems = _lastActiveViewSelectionItems;
                }
            }

            // GetDefaultView returns the view tied to the collection instance just assigned, so
            // the filter is attached to whichever instance is now current.
            SelectionItemsView = CollectionViewSource.GetDefaultView(SelectionItems);

            SelectionItemsView.Filter += SelectionItemsFilter;
        }

        /// <summary>
        /// Replaces the first saved item whose Name equals the incoming selection name. If no name
        /// matches, nothing changes apart from the isolate button, which is disabled in both cases.
        /// </summary>
        private void OnSavedSelectionUpdated(SelectionInfo si)
        {
            IsolateEnabled = false;

            bool viewSelectionIsEnabled;
            // Same rule as Init: only a BlockCommand result of 2 enables view selection.
            if (ElementsOption == 2) viewSelectionIsEnabled = true;
            else viewSelectionIsEnabled = false;

            var existingSelectionItem = SelectionItems.FirstOrDefault(x => x is SavedSelectionItem savedItem && savedItem.Name == si.Name);

            if (existingSelectionItem != null)
            {
                int index = SelectionItems.IndexOf(existingSelectionItem);
                // The replacement goes in at the same index so the list order holds. The new item
                // is built from the incoming SelectionInfo, so nothing from the old item object is
                // carried over.
                SelectionItems.RemoveAt(index);
                SelectionItems.Insert(index, new SavedSelectionItem(_uidocument, si, viewSelectionIsEnabled));
            }
        }

        /// <summary>
        /// Appends without checking names. A selection whose name is already listed therefore gets
        /// a second entry.
        /// </summary>
        private void OnNewSavedSelectionCreated(SelectionInfo si)
        {
            IsolateEnabled = false;

            bool viewSelectionIsEnabled;
            if (ElementsOption == 2) viewSelectionIsEnabled = true;
            else viewSelectionIsEnabled = false;

            SelectionItems.Add(new SavedSelectionItem(_uidocument, si, viewSelectionIsEnabled));
        }

        /// <summary>
        /// Keeps in cat.Collections the collections of the category's id. Where is deferred and reads the instance
        /// current at this call, which is replaced just below, so the query keeps enumerating that
        /// earlier instance.
        /// </summary>
        [BindableMethod(nameof(CategoryUnselected))]
        public override void CategoryUnselected(CategoryViewModel cat)
        {
            cat.Collections = ElementsCollections.Where(x => x.CategoryId == cat.CategoryId);

            var remaining = ElementsCollections.Except(cat.Collections);

            // The remaining collections are copied into a new ObservableCollection, which makes
            // the Except result concrete before the old instance is dropped.
            ElementsCollections = new ObservableCollection<ElementsCollection>(remaining);

            Collections = CollectionViewSource.GetDefaultView(ElementsCollections);

            // The new instance has its own default view, so the search filter must be attached
            // again.
            Collections.Filter += MatchesElementsSearch;

            ToggleSelectionControls();
            // Both category handlers end with these same two notifications.
            SetStatusCount(0);
        }

        /// <summary>
        /// Rebuilds the collections from the checked categories' elements, then replaces them with
        /// a copy sorted by CategoryName, FamilyName and Name. For example, (Walls, Basic Wall, A)
        /// and (Doors, Single, B) end up with Doors first.
        /// </summary>
        [BindableMethod(nameof(CategorySelected))]
        public override void CategorySelected(CategoryViewModel cat)
        {
            PopulateElementsCollections();

            ElementsCollections = new ObservableCollection<ElementsCollection>(ElementsCollections.OrderBy(x => x.CategoryName).ThenBy(x => x.FamilyName).ThenBy(x => x.TypeName));

            Collections = CollectionViewSource.GetDefaultView(ElementsCollections);

            Collections.Filter += MatchesElementsSearch;

            ToggleSelectionControls();
            SetStatusCount(0);
        }

        /// <summary>
        /// An invalid selection item disables both the isolate and unisolate buttons.
        /// </summary>
        private void OnInvalidSelectionItem(object obj)
        {
            IsolateEnabled = false;
            IsolateChecked = false;
        }

        /// <summary>
        /// The passed index is not used. The item comes from the first entry with IsSelected set,
        /// and nothing happens if there is none or if it is disabled.
        /// </summary>
        private void OnSelectionPassedFromSelectionsManager(int selectedIndex)
        {
            var currentSelectionItem = SelectionItems.FirstOrDefault(x => x.IsSelected);

            if (currentSelectionItem != null)
            {
                if (currentSelectionItem.FilterPassed)
                {
                    currentSelectionItem.IsSelected = true;
                    currentSelectionItem.ItemSelected();
                }
            }
        }

        /// <summary>
        /// Only status 4 triggers the hand-off; other values are ignored. Any() enumerates just the
        /// first element, and the published sequence stays deferred, so each time it is enumerated
        /// the ids are resolved again through _document.GetElement.
        /// </summary>
        private void OnVisualizeButtonClicked(int status)
        {
            if (status == 4)
            {
                var collection = ElementsCollections.Where(x => x.IsSelected && x.PassedFilter).SelectMany(GetElements);
                if (collection.Any())
                {
                    EventAggregator.Instance.Publish<IEnumerable<Element>>(collection, Context.ElementsPassedFromOtherTab);
                }
            }
        }

        /// <summary>
        /// Turns one collection's ids into document elements, one GetElement call per id.
        /// </summary>
        private IEnumerable<Element> GetElements(ElementsCollection arg)
        {
            return arg.Elements.Select(GetElement);
        }

        private Element GetElement(ElementId x)
        {
            return _document.GetElement(x);
        }

        /// <summary>
        /// Unlike the visualize path, the element list is made concrete with ToList before it is
        /// handed to the section box window.
        /// </summary>
        [BindableMethod("SectionBox")]
        public void SectionBox(Window wnd)
        {
            var elems = ElementsCollections.Where(x => x.IsSelected && x.PassedFilter).SelectMany(GetSectionBoxElements).ToList();

            SectionBoxManager.ShowSectionBox("OneFilter", _uidocument, SectionBoxPluginOpened.FromPlugin, Log.Instance, elems, wnd);
        }

        /// <summary>
        /// Resolves ids the same way as GetElements; it is used only by SectionBox.
        /// </summary>
        private IEnumerable<Element> GetSectionBoxElements(ElementsCollection arg)
        {
            return arg.Elements.Select(GetSectionBoxElement);
        }

        private Element GetSectionBoxElement(ElementId x)
        {
            return _document.GetElement(x);
        }

        /// <summary>
        /// Announces Selections as the last active control before isolating. The ids are passed on
        /// as ElementIds without being resolved to elements.
        /// </summary>
        [BindableMethod("Isolate")]
        public void Isolate(Window owner)
        {
            IsolationSource = ControlType.Selections;

            var elems = ElementsCollections.Where(x => x.IsSelected && x.PassedFilter).SelectMany(x => x.Elements).ToList();

            Isolate(owner, elems, ControlType.Selections);
        }

        /// <summary>
        /// Items without an Element are ignored. Otherwise the item is removed, Categories is
        /// rebuilt from every dynamic category except Id -1 and empty ones, and category -1 is
        /// split into element groups.
        /// </summary>
        [BindableMethod("SelectionItemUnChecked")]
        public void SelectionItemUnChecked(SelectionItem item)
        {
            if (item.Elements is null)
            {
                return;
            }

            UnpopulateItem(item);

            Categories = new ObservableCollection<CategoryViewModel>(_dynamicCategoriesDictionary.Values.Where(x => x.CategoryId != -1 && x.Elements.Any()));

            var cat = _dynamicCategoriesDictionary.Values.FirstOrDefault(x => x.CategoryId == -1);

            if (cat is not null)
            {
                if (cat.Elements.Any())
                {
                    // The match is on the exact type, so subclasses of FamilyInstance fall into
                    // the non-instance group.
                    var ElementsInCategoryWithInstanceType = cat.Elements.Keys.Where(x => x.GetType() == typeof(FamilyInstance));
                    var ElementsInCategoryWithoutInstanceType = cat.Elements.Keys.Where(x => x.GetType() != typeof(FamilyInstance));

                    if (ElementsInCategoryWithInstanceType.Any())
                    {
                        // Groups instances by Name, one collection per name. For example,
                        // instances named Door A, Door A and Door B give Door A with 2 elements
                        // and Door B with 1.
                        Dictionary<string, List<Element>> dict = ElementsInCategoryWithInstanceType.GroupBy(x => x.Name).ToDictionary(x => x.Key, x => x.ToList());

                        foreach (KeyValuePair<string, List<Element>> pair in dict)
                        {
                            Categories.Add(new(pair.Key, pair.Value));
                        }
                    }

                    if (ElementsInCategoryWithoutInstanceType.Any())
                    {
                        // All non-instance elements form a single collection named after the first
                        // one. For example, walls W1 and W2 become one collection named W1 holding
                        // both.
                        Categories.Add(new(ElementsInCategoryWithoutInstanceType.First().Name, ElementsInCategoryWithoutInstanceType.ToList()));
                    }
                }
            }

            CategoriesView = CollectionViewSource.GetDefaultView(Categories);

            CategoriesView.Filter += MatchesCategorySearch;
            // The view shows the collections in ascending Name order.
            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            ToggleSelectionControls();
        }

        [BindableMethod("SelectionItemChecked")]
        public void SelectionItemChecked(SelectionItem item)
        {
            if (item.Elements is null)
            {
                return;
            }

            PopulateItem(item);

            Categories = new ObservableCollection<CategoryViewModel>(_dynamicCategoriesDictionary.Values.Where(x => x.CategoryId != -1 && x.Elements.Any()));

            var cat = _dynamicCategoriesDictionary.Values.FirstOrDefault(x => x.CategoryId == -1);

            if (cat is not null)
            {
                if (cat.Elements.Any())
                {
                    var ElementsInCategoryWithInstanceType = cat.Elements.Keys.Where(x => x.GetType() == typeof(FamilyInstance));
                    var ElementsInCategoryWithoutInstanceType = cat.Elements.Keys.Where(x => x.GetType() != typeof(FamilyInstance));

                    if (ElementsInCategoryWithInstanceType.Any())
                    {
                        Dictionary<string, List<Element>> dict = ElementsInCategoryWithInstanceType.GroupBy(x => x.Name).ToDictionary(x => x.Key, x => x.ToList());

                        foreach (KeyValuePair<string, List<Element>> pair in dict)
                        {
                            Categories.Add(new(pair.Key, pair.Value));
                        }
                    }

                    if (ElementsInCategoryWithoutInstanceType.Any())
                    {
                        Categories.Add(new(ElementsInCategoryWithoutInstanceType.First().Name, ElementsInCategoryWithoutInstanceType.ToList()));
                    }
                }
            }

            CategoriesView = CollectionViewSource.GetDefaultView(Categories);

            CategoriesView.Filter += MatchesCategorySearch;
            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            ToggleSelectionControls();
        }

        /// <summary>
        /// When nothing is isolated, both buttons are disabled. When something is isolated and some
        /// collection is checked and valid, unisolate follows whether temporary hide/isolate is
        /// active in the view. IsolateEnabled is left as it is in that branch, and with no checked,
        /// valid collection nothing changes.
        /// </summary>
        public override void IsolationFinished()
        {
            if (!SelectionLabels.IsIsolated(_uidocument))
            {
                IsolateEnabled = false;
                IsolateChecked = false;
            }
            else
            {
                if (ElementsCollections.Any(x => x.IsSelected && x.PassedFilter))
                {
                    if (_uidocument.ActiveView.IsTemporaryHideIsolateActive())
                    {
                        IsolateChecked = true;
                    }
                    else
                    {
                        IsolateChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the ids of checked, valid collections. An empty result unhides the window and
        /// is returned as is.
        /// </summary>
        protected override List<ElementId> GetSelectedElements(Window wnd)
        {
            var selectedElementsIds = ElementsCollections.Where(x => x.IsSelected && x.PassedFilter).SelectMany(x => x.Elements).ToList();

            if (selectedElementsIds.Count() == 0)
            {
                ShowMessage.Show(LangDictOF.PleaseSelectAtLeastOneElementToApply, CurrentWnd, 250d);
                return selectedElementsIds;
            }

            return selectedElementsIds;
        }
    }
}
