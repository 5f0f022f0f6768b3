/*
 * Keeps a checkable item list and a filtered view of it in step. Items is the source, and every
 * filter pass builds a new FilteredItems collection on a thread-pool task. A pass combines the
 * search text, the hide-unchecked option and the caller's criteria evaluated against
 * SelectedFiltersItems. Checking an item recomputes the three-state select-all value from all of
 * Items. Checking select-all writes only to the filtered items. Search skips a pass when the text
 * matches the last text it filtered with.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using AlneNex.One.Commons.Extensions;
using CommunityToolkit.Mvvm.Input;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Interfaces;
using AlneNex.One.UIBehaviours.Extensions;
#pragma warning disable IDE0090
#pragma warning disable CA1416

namespace AlneNex.One.ReOrdering.Core.UserControls;

public class NavigatorViewModel<T> : ViewModelBase where T: INavigatorItem
{
    public delegate void SelectionChanged();

    private readonly Func<T, Dictionary<string, object>, bool> _filterAction;

    /// <summary>
    /// Last search text that produced a filter pass; Search compares against it to skip repeated
    /// passes.
    /// </summary>
    private string? _searchTextTemp;

    private int _filterVersion;
    private readonly object _filterLock = new();

    public NavigatorViewModel(ObservableCollection<T> items, Dictionary<string, object> navigatorFilter, Func<T, Dictionary<string,object>, bool> filterCriteria, bool isFilterVisible = true)
    {
        // Assigning here runs the Items setter, so FilteredItems starts as a copy of every item
        // and the select-all state is computed without being awaited.
        Items = items ?? [];
        NavigatorFilter = navigatorFilter;
        IsFilterVisible = isFilterVisible;
        // Starts as a shallow copy, so later edits to it leave NavigatorFilter unchanged; a null
        // navigatorFilter makes this constructor throw.
        SelectedFiltersItems = new Dictionary<string, object>(NavigatorFilter);
        _filterAction = filterCriteria;
    }

    public ObservableCollection<T> Items
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            // Any new list resets the view to all items, dropping active search and hide filters
            // until the next pass.
            FilteredItems = new ObservableCollection<T>(field);
            if (field == null) return;
            // Fire-and-forget: the setter returns before the select-all state is updated.
            _ = SetIsCheckAllAsync();
        }
    }

    public ObservableCollection<T> FilteredItems
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => FilteredItems);
        }
    }

    public event SelectionChanged? OnSelectionChanged;

    private bool _isFilterVisible;

    public bool IsFilterVisible
    {
        get => _isFilterVisible;
        set
        {
            if (_isFilterVisible == value) return;
            _isFilterVisible = value;
            OnPropertyChanged();
        }
    }

    public bool IsHideUnCheckedChecked
    {
        get => field;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => IsHideUnCheckedChecked);
        }
    }

    public string HideUnCheckedName
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => HideUnCheckedName);
        }
    }

    public string ContentName
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => ContentName);
        }
    }

    /// <summary>
    /// Null marks the mixed state where some but not all items are checked.
    /// </summary>
    public bool? IsSelectAllChecked
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => IsSelectAllChecked);
        }
    } = false;

    public Dictionary<string, object>? NavigatorFilter
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => NavigatorFilter);
        }
    }

    public Dictionary<string, object>? SelectedFiltersItems
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(() => SelectedFiltersItems);
        }
    }

    public Func<T, Dictionary<string, object>, bool> FilterAction => _filterAction;

    [BindableMethod("DropDownClosed")]
    public async Task DropDownClosed()
    {
        await SelectedDropDownItems();
    }

    public ICommand ClearSearchCommand => new RelayCommand(ClearSearch);
    public ICommand SearchCommand => new RelayCommand(() => _ = Search());

    public string? SearchText
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged();
        }
    }

    [BindableMethod("SearchTextChecked")]
    public async Task SearchTextChecked()
    {
        await Search();
    }

    [BindableMethod("ItemChecked")]
    public async Task ItemChecked()
    {
        // Nothing is recomputed or reported when the filtered view is empty.
        if (FilteredItems is not { Count: >= 1 }) return;

        await SetIsCheckAllAsync();
        OnSelectionChanged?.Invoke();
    }

    [BindableMethod("AllItemsChecked")]
    public async Task AllItemsChecked()
    {
        // A null (mixed) value changes nothing. Only visible items are set, so hidden items keep
        // their state.
        if (FilteredItems != null && IsSelectAllChecked.HasValue)
        {
            foreach (var item in FilteredItems)
            {
                item.IsChecked = IsSelectAllChecked!.Value;
            }
            OnSelectionChanged?.Invoke();
        }
    }

    [BindableMethod("OnHideItemsChecked")]
    public async Task OnHideItemsChecked()
    {
        await SelectedDropDownItems();
    }

    private void SetIsSelectAllChecked()
    {
        // Example: three items with two checked give null. An empty Items gives true, because All
        // is true on an empty sequence.
        if (Items.All(a => a.IsChecked)) IsSelectAllChecked = true;

        else if (Items.Any(a => a.IsChecked)) IsSelectAllChecked = null;

        else IsSelectAllChecked = false;
    }

    private void ClearSearch()
    {
        if (!string.IsNullOrWhiteSpace(SearchText))
        {
            SearchText = string.Empty;
        }
    }

    public async Task Search()
    {
        // Example: "wall" after "wall" returns at once, and blank after blank also returns. ""
        // after "wall" runs a pass, which restores the unsearched list.
        if ((string.IsNullOrWhiteSpace(SearchText) && string.IsNullOrWhiteSpace(_searchTextTemp))
            || string.Equals(_searchTextTemp, SearchText)) return;

        // _searchTextTemp is not updated here, so the same text is tried again once items exist.
        if (Items is not { Count: > 0 }) return;

        await SelectedDropDownItems();

        _searchTextTemp = SearchText;
    }

    private async Task SelectedDropDownItems()
    {
        // Runs on a thread-pool thread, so the FilteredItems assignment happens off the caller's
        // thread.
        Interlocked.Increment(ref _filterVersion);
        await Task.Run(ApplyFilter);
    }

    private void ApplyFilter()
    {
        // An item stays only if all three tests pass. The name match is case-sensitive, and a null
        // name fails whenever search text is set. The middle clause reduces to "option off, or
        // item checked".
        var version = Volatile.Read(ref _filterVersion);
        var filtered = new ObservableCollection<T>(
            Items.Where(item =>
                ((string.IsNullOrWhiteSpace(SearchText)) || (item.Name?.Contains(SearchText) ?? false)) 
                && ((IsHideUnCheckedChecked && item.IsChecked) || (!IsHideUnCheckedChecked))
                && FilterAction.Invoke(item, SelectedFiltersItems)
            )
        );
        lock (_filterLock)
        {
            if (version == Volatile.Read(ref _filterVersion)) FilteredItems = filtered;
        }
    }

    private async Task SetIsCheckAllAsync()
    {
        await Task.Run(SetIsSelectAllChecked);
    }

}
