/*
 * Holds the state behind the hide/unhide panel: the selected elements with their distinct category
 * ids, the view list with its check marks, a view-type filter and a search text. Reload pulls the
 * views from the data service, keeps check marks by view id, rebuilds the type filters and
 * attaches FilterMethod to the default collection view, which filter and search changes later only
 * refresh. HideMode decides through UpdateIncludedViews which views may be ticked, and SetStatus
 * recomputes CanApply and the status line after each change. StartHiding hands the elements or
 * category ids, with the ticked views, to the provider and keeps the apply controls disabled until
 * it reports finish or cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.HideInViews.UI.ViewModels {
    public class MainViewModel : ViewModelBase {

        private readonly IDataService _dataService;
        private readonly IHideInViewsProvider _hideInViewsProvider;
        private readonly IReportingService _reportingService;

        private List<ElementInfo> _elements;
        /// <summary>
        /// Distinct category ids of _elements, rebuilt together with them in SetSelectedElements
        /// and sent instead of the elements in Category mode.
        /// </summary>
        private List<long> _categoryIds = new List<long>();

        private HideMode _hideMode;
        private List<ViewInfo> _views;
        private ViewTypeFilter _selectedViewTypeFilter;
        private string _searchText;
        private string _status;
        private List<ViewTypeFilter> _viewTypeFilters;
        private IList _selectedViews;
        private bool _applyControlEnabled = true;


        public MainViewModel() {
        }

        public MainViewModel(IDataService dataService, IHideInViewsProvider hideInViewsProvider,
            IReportingService reportingService, List<ElementInfo> selectedElements) {
            _dataService = dataService;
            _hideInViewsProvider = hideInViewsProvider;
            _reportingService = reportingService;
            // Sets the elements before Reload, so the status line written at the end of Reload
            // counts them.
            SetSelectedElements(selectedElements);

            Reload();
        }

        public List<ViewInfo> Views {
            get => _views;
            set => SetProperty(ref _views, value);
        }

        public List<ViewTypeFilter> ViewTypeFilters {
            get => _viewTypeFilters;
            // This setter raises no change notification, which is why Reload raises it by hand
            // after assigning.
            set => _viewTypeFilters = value;
        }


        public ViewTypeFilter SelectedViewTypeFilter {
            get => _selectedViewTypeFilter;
            set => SetProperty(ref _selectedViewTypeFilter, value, () => RefreshViews());
        }

        public HideMode HideMode {
            get => _hideMode;
            set => SetProperty(ref _hideMode, value, OnHideModeChanged);
        }

        public string SearchText {
            get => _searchText;
            set => SetProperty(ref _searchText, value, () => RefreshViews());
        }

        public string Status {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public bool ApplyControlEnabled {
            get => _applyControlEnabled;
            set => SetProperty(ref _applyControlEnabled, value, () => OnApplyControlChanged());
        }

        /// <summary>
        /// Has no backing field, so bindings see a new value only through the explicit
        /// OnPropertyChanged("CanApply") calls in SetStatus and OnApplyControlChanged.
        /// </summary>
        public bool CanApply =>
            ApplyControlEnabled
            && Views != null
            && Views.Any(x => x.IsChecked);

        [BindableMethod("Reload")]
        public void Reload() {
            // Collects the ticked view ids before Views is replaced, so a reload keeps the ticks
            // of views that still exist; on the first call Views is null and the set is empty.
            var checkedViewIds = Views?
                                        .Where(v => v.IsChecked)
                                        .Select(v => v.ViewId)
                                    ?? Enumerable.Empty<long>();
            var previouslyCheckedViewIds = new HashSet<long>(checkedViewIds);

            var initViewTypeFilterVal = SelectedViewTypeFilter?.Value;

            Views = _dataService.GetSupportedViews();

            foreach (var viewInfo in Views.Where(v => previouslyCheckedViewIds.Contains(v.ViewId))) {
                viewInfo.IsChecked = true;
            }

            // Runs after ticks are restored, so in Category mode a view that contains the
            // categories is unticked even if it was ticked before the reload.
            UpdateIncludedViews();

            ViewTypeFilters = GetViewTypeFilters(Views);
            OnPropertyChanged("ViewTypeFilters");

            // A new list has its own default view, so the filter must be attached again on every
            // reload.
            CollectionViewSource.GetDefaultView(Views).Filter = FilterMethod;
            
            // Keeps the previously chosen type if a filter with that value still exists, otherwise
            // falls back to the all-views entry at index 0.
            SelectedViewTypeFilter = ViewTypeFilters.FirstOrDefault(c => c.Value == initViewTypeFilterVal)
                                     ?? ViewTypeFilters.ElementAt(0);

            RefreshViews();
        }

        [BindableMethod("RefreshViews")]
        public void RefreshViews() {
            CollectionViewSource.GetDefaultView(Views).Refresh();
            SetStatus();
        }

        /// <summary>
        /// The first entry has value -1, which FilterMethod reads as no type restriction; then
        /// comes one entry per distinct ViewType, named after the first view of that type and
        /// sorted by name.
        /// </summary>
        private static List<ViewTypeFilter> GetViewTypeFilters(IList<ViewInfo> views) {
            var res = new List<ViewTypeFilter>();

            res.Add(new ViewTypeFilter {
                Value = -1,
                Name = LangDictCommon.All
            });

            res.AddRange(views.GroupBy(c => c.ViewType).Select(x => new ViewTypeFilter {
                Value = x.Key,
                Name = x.First().ViewTypeName
            }).OrderBy(c => c.Name));

            return res;
        }
        public IList SelectedViews {
            get => _selectedViews;
            set => _selectedViews = value;
        }

        [BindableMethod("AllSelectedIsChecked")]
        public void AllSelectedIsChecked(object sender) {
            var checkbox = sender as CheckBox;
            if (checkbox == null) return;
            // An indeterminate check box (IsChecked null) counts as unticked.
            var selected = checkbox.IsChecked ?? false;
            // Walks only the views that pass the current filter and search, and among them changes
            // only those with Include set, so views excluded in Category mode stay unticked.
            foreach (var view in CollectionViewSource.GetDefaultView(Views).Cast<ViewInfo>().ToList()) {
                if (view.Include) {
                    view.IsChecked = selected;
                }
            }

            SetStatus();
        }

        [BindableMethod("ViewSelected")]
        public void ViewSelected(object sender) {
            var checkbox = sender as CheckBox;
            if (checkbox != null) {
                var viewInfo = checkbox.DataContext as ViewInfo;
                if (viewInfo != null) {
                    if (SelectedViews != null) {
                        // The clicked row's mark spreads only when that row is part of the grid
                        // selection; ticking one of three selected rows ticks all three, ticking
                        // an unselected row changes only that row.
                        if (SelectedViews.Contains(viewInfo)) {
                            foreach (var view in SelectedViews.OfType<ViewInfo>()
                                         .Where(x => x.Include)) {
                                view.IsChecked = viewInfo.IsChecked;
                            }
                        }
                    }
                }
            }

            SetStatus();
        }

        /// <summary>
        /// A view passes if its type matches the chosen filter (or the filter is null or -1) and,
        /// when the search text is not blank, its name contains that text; string.Contains compares
        /// ordinally, so the search is case-sensitive.
        /// </summary>
        private bool FilterMethod(object element) {
            var viewInfo = element as ViewInfo;
            if (viewInfo == null) return false;

            if (SelectedViewTypeFilter != null && SelectedViewTypeFilter.Value != -1) {
                if (SelectedViewTypeFilter.Value != viewInfo.ViewType) return false;
            }

            if (!string.IsNullOrWhiteSpace(SearchText)) {
                return viewInfo.ViewName.Contains(SearchText);
            }

            return true;
        }

        public CommandBase RefreshCommand => new CommandBase(
            () => {
                try {
                    // Reads the current selection again, then reloads the views; any exception is
                    // shown in an error box and goes no further.
                    SetSelectedElements(_dataService.GetSelectedElements());
                    Reload();
                } catch (Exception e) {
                    _reportingService.Report(e);
                }
            },
            _ => true
        );

        public CommandBase HideCommand => new CommandBase(
            () => StartHiding(HideAction.Hide),
            _ => true
        );

        public CommandBase UnhideCommand => new CommandBase(
            () => StartHiding(HideAction.Unhide),
            _ => true
        );

        private void StartHiding(HideAction hideAction) {
            // Checks elements first, then ticked views, and stops at the first failing check
            // without touching the controls.
            if (_elements.Count == 0) {
                _reportingService.Report(LangDictCommon.NoElementsSelected);
                return;
            }

            var finalViewInfos = Views.Where(x => x.IsChecked).ToList();
            if (finalViewInfos.Count == 0) {
                _reportingService.Report(LangDictHV.SelectAtLeastOneView);
                return;
            }

            // Turns CanApply false until TaskFinished sets this back.
            ApplyControlEnabled = false;

            var hideInViewsSettings = new HideInViewsSettings();
            hideInViewsSettings.HideAction = hideAction;
            hideInViewsSettings.HideMode = HideMode;
            // Only the list that matches the mode is filled; the other is sent empty.
            hideInViewsSettings.SelectedElements = HideMode == HideMode.Elements ? _elements : new List<ElementInfo>();
            hideInViewsSettings.SelectedCategoryIds =
                HideMode == HideMode.Category ? _categoryIds : new List<long>();
            hideInViewsSettings.ViewInfos = finalViewInfos;

            // Finish and cancel both lead to TaskFinished, so either outcome enables the controls
            // again.
            _hideInViewsProvider.TaskFinished -= TaskFinished;
            _hideInViewsProvider.TaskCanceled -= TaskFinished;
            _hideInViewsProvider.TaskFinished += TaskFinished;
            _hideInViewsProvider.TaskCanceled += TaskFinished;
            _hideInViewsProvider.Apply(hideInViewsSettings);
        }

        private void TaskFinished() {
            ApplyControlEnabled = true;
        }

        private void SetSelectedElements(List<ElementInfo> selectedElements) {
            // A null selection becomes an empty list, so the count check in StartHiding and the
            // category projection below work on it.
            _elements = selectedElements ?? new List<ElementInfo>();
            _categoryIds = _elements.Select(e => e.CategoryId).Distinct().ToList();
        }

        private void OnHideModeChanged() {
            UpdateIncludedViews();
            SetStatus();
        }

        private void UpdateIncludedViews() {
            if (Views == null) { return; }

            foreach (var viewInfo in Views) {
                // In Element mode every view is included; in Category mode a view with
                // AreCategoriesContained is excluded and unticked, so neither bulk ticking nor
                // selection can tick it.
                var include = HideMode == HideMode.Elements || !viewInfo.AreCategoriesContained;
                if (!include) {
                    viewInfo.IsChecked = false;
                }

                viewInfo.Include = include;
            }
        }

        private void SetStatus() {
            OnPropertyChanged("CanApply");

            var selectedViewsCount = Views?.Count(x => x.IsChecked) ?? 0;
            var allViewsCount = Views?.Count ?? 0;
            // Every mode but Category reports the element count; Category reports distinct
            // category ids, e.g. five walls and two doors give 2.
            Status = HideMode != HideMode.Category
                ? string.Format(LangDictHV.StatusTextElements, selectedViewsCount, allViewsCount,
                    _elements?.Count ?? 0)
                : string.Format(LangDictHV.StatusTextCategory, selectedViewsCount, allViewsCount,
                    _categoryIds?.Count ?? 0);
        }

        private void OnApplyControlChanged() {
            OnPropertyChanged("CanApply");
        }
    }
}
