/*
 * Presents a tree of check boxes as one flat, filtered collection view that a grid can bind to,
 * and runs bulk expand, collapse, check and select operations over it. The constructor caches a
 * flattened list of every item, takes that list's default view and installs ViewFilter on it.
 * Adding, removing or clearing roots goes through ResetView, which rebuilds the cache and the
 * view. Each check operation first clears two tracking sets and subscribes to the affected items
 * through ClearChecked. Item_PropertyChanged then records each item's first IsChecked change, and
 * the sets are reported through CheckedItemsChanged. That event also recomputes the tri-state
 * AllChecked from the roots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.Commons.TreeGrid
{
    /// <summary>
    /// Sets itself as Manager on each root item and exposes the view, the selection and the
    /// commands through properties that raise change notifications.
    /// </summary>
    public class TreeManager : ViewModelBase, ITreeManager
    {
        private bool _hideUnchecked;
        private IList<ITreeItem> _rootItems;

        private bool _filtering;
        /// <summary>
        /// Cached flattened list; null means it must be rebuilt on the next FlattenedTree read,
        /// which only ResetView forces.
        /// </summary>
        private IEnumerable<ITreeItem> _flattedTree;

        private ICommand _collapseAllCommand;
        private ICommand _expandAllCommand;
        private ICommand _checkAllCommand;
        private ICommand _unCheckAllCommand;

        /// <summary>
        /// Backing delegate for CheckedItemsChanged, updated through the custom add and remove
        /// accessors.
        /// </summary>
        private EventHandler<CheckedItemChangedEventArgs> _checkedItemsChanged;
        private bool _selectOnExpand;
        private ICollectionView _displayView;
        private Predicate<ITreeItem> _filter;

        /// <summary>
        /// Tri-state: true or false when every root agrees, null when the roots are mixed or any
        /// root is indeterminate.
        /// </summary>
        private bool? _allChecked = false;
        private bool? _allExpanded = false;
        /// <summary>
        /// Starts as an empty list, so Add and Clear from ItemVisibility, RefreshView and
        /// ExpandAllSelected work before any binding replaces it.
        /// </summary>
        private System.Collections.IList _selectedItems = new List<ITreeItem>();

        /// <summary>
        /// Filled by Item_PropertyChanged with items whose IsChecked became true during the current
        /// check operation.
        /// </summary>
        private readonly HashSet<ITreeItem> _checkedItems = new HashSet<ITreeItem>();
        /// <summary>
        /// Filled with items whose IsChecked became false or null during the current check
        /// operation.
        /// </summary>
        private readonly HashSet<ITreeItem> _unCheckedItems = new HashSet<ITreeItem>();
        /// <summary>
        /// When true and Filtering is on, items that pass Filter are added to SelectedItems as the
        /// view is filtered.
        /// </summary>
        private bool _filteringSetsSelection = true;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItems">All the root items in the tree</param>
        /// <param name="filter">Predicate to determine if an item is shown in the tree view</param>
        /// <exception cref="ArgumentNullException">Thrown when <see cref="rootItems"/> is null</exception>
        public TreeManager(IEnumerable<ITreeItem> rootItems, Predicate<ITreeItem> filter = null)
        {
            if (rootItems is null)
            {
                throw new ArgumentNullException(nameof(rootItems));
            }

            // An IList argument is kept as the same reference, so AddItems, RemoveItems and Clear
            // change the caller's list; any other sequence is copied into a new list.
            _rootItems = rootItems as IList<ITreeItem> ?? rootItems.ToList();
            // Only the root items get this manager here; children are not walked.
            AssignManager(RootItems);

            //Gets the default collection view of the flatted tree
            DisplayView = CollectionViewSource.GetDefaultView(FlattenedTree);
            //Sets the custom filter in the view
            DisplayView.Filter = ViewFilter;

            //Sets the item filter to a custom filter passed peviously
            Filter = filter;

            //Subscribe to the choosed items changed event to verify the checked state
            CheckedItemsChanged += delegate
            {
                // Keeps AllChecked in step with the roots after every bulk check operation.
                VerifyCheckedState();
            };
        }
        /// <summary>
        /// Occurs when the choosed item is changed
        /// </summary>
        public event EventHandler<CheckedItemChangedEventArgs> CheckedItemsChanged
        {
            //ADD A CUSTOM OBSERVER TO IT
            add
            {
                EventHandler<CheckedItemChangedEventArgs> handler;
                EventHandler<CheckedItemChangedEventArgs> newEventHandler;
                do
                {
                    // Lock-free subscribe: the combined delegate is stored only if the field still
                    // holds the value that was read, otherwise the loop retries with the newer
                    // value.
                    handler = _checkedItemsChanged;
                    newEventHandler = (EventHandler<CheckedItemChangedEventArgs>)Delegate.Combine(handler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref _checkedItemsChanged, newEventHandler, handler) != handler);
            }
            //REMOVE AN OBSERVER TO IT
            remove
            {
                EventHandler<CheckedItemChangedEventArgs> handler;
                EventHandler<CheckedItemChangedEventArgs> newEventHandler;
                do
                {
                    // Same retry loop as add, removing the handler instead.
                    handler = _checkedItemsChanged;
                    newEventHandler = (EventHandler<CheckedItemChangedEventArgs>)Delegate.Remove(handler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref _checkedItemsChanged, newEventHandler, handler) != handler);
            }
        }
        /// <summary>
        /// The items to display in the tree, roots of a heirachical tree.
        /// </summary>
        public IList<ITreeItem> RootItems
        {
            get { return _rootItems; }
            set
            {
                // Assigns the manager to the new roots, rebuilds the cached flattened list and the
                // view through ResetView, then refreshes the view.
                SetProperty(ref _rootItems, value, () => { AssignManager(_rootItems); ResetView(); RefreshView(); });
            }
        }
        /// <summary>
        /// From the root of all children in one flat list of items
        /// </summary>
        public IEnumerable<ITreeItem> FlattenedTree
        {
            get
            {
                // Built once with ToList, so later changes to RootItems or their children show up
                // only after ResetView clears the cache.
                return _flattedTree ??
                    (_flattedTree = RootItems.Flatten().ToList());
            }
        }
        /// <summary>
        /// Selected items from the tree when multi select is on
        /// </summary>
        public IList SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                SetProperty(ref _selectedItems, value, RefreshView);
            }
        }
        /// <summary>
        /// If the tree selects the items below the selected branches which are expanded
        /// </summary>
        public bool SelectOnExpand
        {
            get { return _selectOnExpand; }
            set
            {
                _selectOnExpand = value;
            }
        }
        /// <summary>
        /// The collectionView that is tied to FlattenedTree
        /// </summary>
        public ICollectionView DisplayView
        {
            get { return _displayView; }
            set
            {
                _displayView = value;
            }
        }
        /// <summary>
        /// Status of all the selected children, a Tri-State object
        /// </summary>
        public bool? AllChecked
        {

            get
            {
                return _allChecked;
            }
            set
            {
                // Any value other than true, including null, leads to CheckAll(false).
                SetProperty(ref _allChecked, value, () => CheckAll(value == true));
            }
        }
        /// <summary>
        /// All the children have been expanded for Tri-State checkboxes
        /// </summary>
        public bool? AllExpanded
        {

            get
            {
                return _allExpanded;
            }
            set
            {
                // ExpandAll receives the stored _allExpanded as a plain bool when it has a value.
                SetProperty(ref _allExpanded, value, () => { if (_allExpanded.HasValue) ExpandAll(_allExpanded.Value); });
            }
        }
        /// <summary>
        /// Only show checked children filter
        /// </summary>
        public bool HideUnchecked
        {
            get { return _hideUnchecked; }
            set
            {
                SetProperty(ref _hideUnchecked, value, RefreshView);
            }
        }
        public bool FilteringSetsSelection
        {
            get { return _filteringSetsSelection; }
            set
            {
                _filteringSetsSelection = value;
            }
        }
        /// <summary>
        /// All the items in the tree are checked
        /// </summary>
        public IEnumerable<ITreeItem> CheckedItems => FlattenedTree.Where(d => d.IsChecked != false);
        /// <summary>
        /// Current filter in place
        /// </summary>
        public Predicate<ITreeItem> Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }
        /// <summary>
        /// External filter 
        /// </summary>
        /// <remarks>For Datagrid</remarks>
        public bool Filtering
        {
            get { return _filtering; }
            set
            {
                // No callback is given, so switching Filtering does not refresh the view by
                // itself; the name is passed explicitly for the notification.
                SetProperty(ref _filtering, value, null, "Filtering");
            }
        }

        #region Commands
        /// <summary>
        /// Command to collapse all the items in the tree
        /// </summary>
        public ICommand CollapseAllCommand
        {
            get
            {
                if (_collapseAllCommand == null)
                {
                    // Each command is created on first access and reused; its can-execute delegate
                    // always returns true.
                    _collapseAllCommand = new DelegateCommand(() =>
                    {
                        ExpandAll(false);
                    }, () =>
                    {
                        return true;
                    });
                }
                return _collapseAllCommand;
            }
        }
        /// <summary>
        /// Command to expand all the items in the tree
        /// </summary>
        public ICommand ExpandAllCommand
        {
            get
            {
                if (_expandAllCommand == null)
                {
                    _expandAllCommand = new DelegateCommand(() =>
                    {
                        ExpandAll(true);
                    }, () =>
                    {
                        return true;
                    });
                }
                return _expandAllCommand;
            }
        }
        /// <summary>
        /// Command to check all items in the tree.
        /// </summary>
        public ICommand CheckAllCommand
        {
            get
            {
                if (_checkAllCommand == null)
                {
                    _checkAllCommand = new DelegateCommand(() =>
                    {
                        CheckAll(true);
                    }, () =>
                    {
                        return true;
                    });
                }
                return _checkAllCommand;
            }
        }
        /// <summary>
        /// Command to uncheck all items in the tree.
        /// </summary>
        public ICommand UncheckAllCommand
        {
            get
            {
                if (_unCheckAllCommand == null)
                {
                    _unCheckAllCommand = new DelegateCommand(() =>
                    {
                        CheckAll(false);
                    }, () =>
                    {
                        return true;
                    });
                }
                return _unCheckAllCommand;
            }
        }

        #endregion

        /// <summary>
        /// Add items to the tree
        /// </summary>
        /// <param name="treeItems">items to add</param>
        public void AddItems(IEnumerable<ITreeItem> treeItems)
        {
            foreach (var item in treeItems)
            {
                RootItems.Add(item);
            }
            // Reassigns the manager to every root, not only the new ones, then rebuilds the
            // flattened cache and the view.
            AssignManager(RootItems);
            ResetView();
        }
        /// <summary>
        /// Removes items from the tree
        /// </summary>
        /// <param name="treeItems">the items to be removed</param>
        public void RemoveItems(IEnumerable<ITreeItem> treeItems)
        {
            foreach (var item in treeItems)
            {
                // Items that are not roots are ignored by IList.Remove.
                RootItems.Remove(item);
            }
            ResetView();
        }
        /// <summary>
        /// Makes a new instance of the flat tree list and filters it using the ViewFilter and Filter
        /// </summary>
        /// <remarks>if a rootitem is added or removed need to refresh view or the treeView will not see it</remarks>
        public void Clear()
        {
            RootItems.Clear();
            ResetView();
        }
        /// <summary>
        /// Main refresh method for the tree
        /// </summary>
        private void ResetView()
        {
            // Dropping the cache makes FlattenedTree build a new list, whose default view is a
            // different object from the old one.
            _flattedTree = null;

            DisplayView = CollectionViewSource.GetDefaultView(FlattenedTree);
            // A new view has no filter, so ViewFilter must be installed again before the refresh.
            DisplayView.Filter = ViewFilter;
            // Bindings hold the old view until they are told DisplayView changed.
            OnPropertyChanged("DisplayView");
            DisplayView.Refresh();

            // Roots may have been added or removed, so AllChecked is recomputed without firing the
            // check event.
            VerifyCheckedState();
        }
        /// <summary>
        /// Sets the treeManager to the items passed
        /// </summary>
        /// <param name="items"></param>
        public void AssignManager(IEnumerable<ITreeItem> items)
        {
            if (items == null)
            {
                return;
            }
            foreach (var item in items)
            {
                item.Manager = this;
            }
        }
        /// <summary>
        /// Expand or collapse the selected items, or only the given item when it is not selected
        /// </summary>
        /// <param name="treeItem">The item whose state has changed</param>
        /// <param name="value">true to expand, false to collapse</param>
        public virtual void ExpandAllSelected(ITreeItem treeItem, bool value)
        {
            // Lazy OfType over the live selection; it is enumerated again on each use below.
            var selected = SelectedItems?.OfType<ITreeItem>();
            // Bulk mode only applies when the toggled item is part of the selection; otherwise
            // just that item changes.
            if (selected != null && selected.Contains(treeItem))
            {
                var changedItems = new List<ITreeItem>();
                foreach (var item in selected)
                {
                    // Items already in the requested state and leaf items are skipped, so their
                    // descendants are not added to or removed from the selection.
                    if (item.IsExpanded != value && item.HasChildren)
                    {
                        item.IsExpanded = value;
                        if (SelectOnExpand)
                        {
                            changedItems.AddRange(item.Flatten());
                        }
                    }
                }
                // Descendants are collected first and applied afterwards because `selected`
                // enumerates SelectedItems, which must not change during that loop.
                if (SelectOnExpand)
                {
                    if (value)
                    {
                        changedItems.ForEach(x => SelectedItems.Add(x));
                    }
                    else
                    {
                        changedItems.ForEach(x => SelectedItems.Remove(x));
                    }
                }
            }
            else
            {
                treeItem.IsExpanded = value;
            }
            // The flat view must be re-filtered so that rows under collapsed items are hidden and
            // rows under expanded items appear.
            DisplayView?.Refresh();
        }
        /// <summary>
        /// Expand or collapse all the items in the tree
        /// </summary>
        /// <param name="expand">true to expand all, false to collapse all</param>
        public virtual void ExpandAll(bool expand)
        {
            foreach (var item in FlattenedTree)
            {
                // Each item in the flattened list gets its own ExpandAll call, so nested items are
                // reached directly as well as through their parents.
                item.ExpandAll(expand);
            }

        }
        /// <summary>
        /// Check or uncheck all the items in the tree
        /// </summary>
        /// <param name="check"></param>
        public virtual void CheckAll(bool check)
        {
            // Tracking sets are reset and the visible items subscribed before any IsChecked
            // changes, so every change made by SetChecked is recorded.
            ClearChecked(RootItems);
            SetChecked(check, RootItems);
            _checkedItemsChanged?.Invoke(this, new CheckedItemChangedEventArgs(_checkedItems, _unCheckedItems));
        }
        /// <summary>
        /// Check or uncheck the selected items and their children
        /// </summary>
        /// <param name="treeItem">The item whose state has changed</param>
        /// <param name="value">If it is now true, false or indeterminate</param>
        public virtual void CheckAllSelected(ITreeItem treeItem, bool? value)
        {
            // Snapshot of the selection as a list; ClearChecked gets null when there is no
            // selection and then only empties the tracking sets.
            var selected = SelectedItems?.OfType<ITreeItem>().ToList();
            ClearChecked(selected);
            // A null value (indeterminate) never uses bulk mode and goes to the single-item
            // branch.
            if (selected != null && (selected.Contains(treeItem) && value.HasValue))
            {
                // Items from TopCheckedNode that are not unchecked, plus every selected item, get
                // UpdateCheckedState after the change so that their own state is recomputed.
                var topCheckedNodes = selected.Select(x => x.TopCheckedNode()).Where(x => x.IsChecked != false).ToHashSet();
                var visited = selected.ToHashSet();
                topCheckedNodes.UnionWith(visited);

                // Selected items whose ancestor is also selected are dropped, so each subtree is
                // set once from its highest selected item.
                SetChecked(value.Value, FlattedTree(visited));
                foreach (var node in topCheckedNodes)
                {
                    node.UpdateCheckedState();
                }
            }
            else if (treeItem.IsChecked != value)
            {
                // Also reached when the selection is empty or does not contain the item.
                treeItem.IsChecked = value;
                treeItem.Update(true);
            }

            _checkedItemsChanged?.Invoke(this, new CheckedItemChangedEventArgs(_checkedItems, _unCheckedItems));
        }
        /// <summary>
        /// Check or uncheck all items provided.
        /// </summary>
        /// <param name="check"></param>
        /// <param name="items"></param>
        private void SetChecked(bool check, IEnumerable<ITreeItem> items)
        {
            // Checking goes through the visibility-aware overload, while unchecking sets every
            // given item directly, hidden ones included.
            if (check)
            {
                SetChecked(items);
            }
            else
            {
                foreach (var item in items)
                {
                    item.IsChecked = check;
                    item.Update(false);
                }
            }
        }
        /// <summary>
        /// Removes every item that has an ancestor in the set. Example: with A, its child B and B's
        /// child C all selected, B and C are removed and only A is returned, since A stays in the
        /// set while C is tested.
        /// </summary>
        private IEnumerable<ITreeItem> FlattedTree(IEnumerable<ITreeItem> items)
        {
            var matchingItems = items.ToHashSet();
            foreach (var item in items)
            {
                if (item.HasAncestor(d => matchingItems.Contains(d)))
                {
                    matchingItems.Remove(item);
                }
            }
            return matchingItems;
        }
        private void SetChecked(IEnumerable<ITreeItem> items)
        {
            // Hidden items and everything below them are left unchanged when checking.
            foreach (var treeItem in items.Where(x => x.IsVisible == true))
            {
                // A branch with visible children is not set directly; its visible children are
                // checked first and then UpdateCheckedState recomputes its own state. An item
                // whose children are all hidden is treated as a leaf and checked.
                if (treeItem.Children.Any(x => x.IsVisible == true))
                {
                    SetChecked(treeItem.Children.Where(x => x.IsVisible == true));
                    treeItem.UpdateCheckedState();
                }
                else
                {
                    treeItem.IsChecked = true;
                    treeItem.Update(false);
                }
            }
        }
        /// <summary>
        /// Clears the current selected items
        /// </summary>
        public void ClearSelection()
        {
            var selectedItems = SelectedItems;
            if (selectedItems != null)
            {
                selectedItems.Clear();
            }
            // Raised even when SelectedItems is null.
            OnPropertyChanged(nameof(SelectedItems));
        }
        /// <summary>
        /// Clears the tracked checked items and listens to the check changes of the visible items
        /// </summary>
        /// <param name="items"></param>
        private void ClearChecked(IEnumerable<ITreeItem> items)
        {
            _checkedItems.Clear();
            _unCheckedItems.Clear();
            if (items == null)
            {
                return;
            }
            // Uses the visibility predicate with Flatten and removes duplicates with a set before
            // subscribing each item.
            foreach (var item in TreeItemExtensions.Flatten(items, x => x.IsVisible == true).ToHashSet())
            {
                item.PropertyChanged -= Item_PropertyChanged;
                item.PropertyChanged += Item_PropertyChanged;
            }
        }
        /// <summary>
        /// change the managers checked tree items to match th current state based on the item state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsChecked changes are tracked; any other property change leaves the
            // subscription in place.
            if (e.PropertyName.Equals("IsChecked"))
            {
                var item = (ITreeItem)sender;
                if (item.IsChecked == true)
                {
                    // True goes to the checked set; false and null both go to the unchecked set.
                    _checkedItems.Add(item);
                }
                else
                {
                    _unCheckedItems.Add(item);
                }
                // Unsubscribes after the first IsChecked change, so each item is recorded once per
                // operation.
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }
        /// <summary>
        /// Changes the all checked variable based on all the items in the treeview
        /// </summary>
        public void VerifyCheckedState()
        {
            var source = RootItems;
            if (source != null && source.Any())
            {
                // Starts from the first root's state and collapses to null on the first null or
                // differing root. Example: roots true,true give true; true,false give null; any
                // null root gives null.
                bool? sharedState = source.First().IsChecked;
                foreach (var rootState in source.Select(d => d.IsChecked))
                {
                    if (rootState == null || rootState != sharedState)
                    {
                        sharedState = null;
                        break;
                    }
                }
                if (sharedState != AllChecked)
                {
                    // Writes the backing field instead of the setter so that CheckAll is not
                    // triggered; with no roots AllChecked keeps its old value.
                    _allChecked = sharedState;
                    OnPropertyChanged("AllChecked");
                }
            }
        }
        /// <summary>
        /// External view filter, can be extended
        /// </summary>
        /// <param name="obj">Tree Item</param>
        /// <returns></returns>
        public virtual bool ViewFilter(object obj)
        {
            bool itemVisible = false;
            var item = obj as ITreeItem;
            if (item != null)
            {
                // Hiding unchecked rows wins over everything else; indeterminate items stay
                // visible.
                if (_hideUnchecked && item.IsChecked == false)
                {
                    return false;
                }
                // While Filtering is on, collapsed items are still shown so that filter matches
                // inside closed branches are visible.
                if (!Filtering)
                {
                    if (item.IsCollapsed)
                    {
                        return false;
                    }
                }
                // Only an explicit true shows the row; null and false hide it, as does any object
                // that is not an ITreeItem.
                itemVisible = item.IsVisible is true;
            }
            return itemVisible;
        }
        /// <summary>
        /// Enhanced filter for the external view filter
        /// </summary>
        /// <param name="treeItem"></param>
        /// <returns></returns>
        public virtual bool ItemVisibility(ITreeItem treeItem)
        {
            // Hidden by HideUnchecked only when the item is explicitly unchecked.
            if (_hideUnchecked)
            {
                if (treeItem.IsChecked == false)
                {
                    return false;
                }
            }
            if (Filter == null || Filter(treeItem))
            {
                if (Filtering && FilteringSetsSelection)
                {
                    // Side effect: every item that passes while filtering is added to the
                    // selection; RefreshView clears the selection first.
                    SelectedItems.Add(treeItem);
                }
                return true;
            }
            // An item that fails the filter stays visible only when at least one child has
            // IsVisible true.
            return treeItem.Children.Any(x => x.IsVisible == true);
        }
        /// <summary>
        /// Resets the visibility of the root items and refreshes the display view
        /// </summary>
        public virtual void RefreshView()
        {
            if (Filtering && FilteringSetsSelection)
            {
                // Clears the selection so that ItemVisibility can rebuild it from the new filter
                // results.
                SelectedItems.Clear();
            }
            foreach (var item in RootItems)
            {
                // Only the roots are reset to null; descendants keep their stored IsVisible.
                item.IsVisible = null;
            }
            DisplayView?.Refresh();
        }
    }
}
