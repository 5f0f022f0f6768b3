/*
 * Copies a changed property from one selected DataGrid row to the other selected rows of type T.
 * Unlike the XAML behavior, the caller supplies the source collection, the names of the properties
 * to pass on and the delegate that does each copy. The constructor subscribes to the collection
 * and to every row at once, and the subscriptions stay until Dispose. A change is passed on only
 * when its property is listed, more than one row is selected and the changed row is one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace AlneNex.One.Commons.UI.Behaviours;

/// <summary>
/// Broadcasts changes from the selected rows of a DataGrid to the other selected rows.
/// </summary>
/// <typeparam name="T">The bound row type.</typeparam>
public sealed class DataGridMultiSelectionPropertyBroadcaster<T> : IDisposable
    where T : class, INotifyPropertyChanged
{
    private readonly DataGrid _grid;
    private readonly ObservableCollection<T> _source;
    private readonly IReadOnlyCollection<string> _broadcastProperties;
    private readonly Action<T, T, string> _applyToTarget;
    /// <summary>
    /// Compared by reference, so each row gets one handler even when T overrides Equals.
    /// </summary>
    private readonly HashSet<T> _subscribedItems = new(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Set while the delegate writes to other rows, so the PropertyChanged events those writes
    /// raise are not passed on again.
    /// </summary>
    private bool _isApplyingValues;
    private bool _isDisposed;

    /// <summary>
    /// Initializes a new multi-selection broadcaster.
    /// </summary>
    /// <param name="grid">The current DataGrid instance.</param>
    /// <param name="source">The bound observable source collection.</param>
    /// <param name="broadcastProperties">Property names allowed for broadcast.</param>
    /// <param name="applyToTarget">Delegate executed for each target row after the source property changes.</param>
    public DataGridMultiSelectionPropertyBroadcaster(
        DataGrid grid,
        ObservableCollection<T> source,
        IReadOnlyCollection<string> broadcastProperties,
        Action<T, T, string> applyToTarget)
    {
        _grid = grid;
        _source = source;
        _broadcastProperties = broadcastProperties;
        _applyToTarget = applyToTarget;

        _source.CollectionChanged += OnSourceCollectionChanged;
        foreach (var item in _source)
        {
            SubscribeToItem(item);
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Dispose can be called more than once; later calls do nothing.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _source.CollectionChanged -= OnSourceCollectionChanged;
        UnsubscribeFromAllItems();
    }

    private void OnSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Reset carries no item lists, so all handlers are dropped and the current collection is
        // scanned again.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            UnsubscribeFromAllItems();

            foreach (var item in _source)
            {
                SubscribeToItem(item);
            }

            return;
        }

        // Old items are removed before new ones are added, so a Move, which lists the same row in
        // both, ends with that row still subscribed.
        if (e.OldItems is not null)
        {
            foreach (var item in e.OldItems.OfType<T>())
            {
                UnsubscribeFromItem(item);
            }
        }

        if (e.NewItems is not null)
        {
            foreach (var item in e.NewItems.OfType<T>())
            {
                SubscribeToItem(item);
            }
        }
    }

    private void SubscribeToItem(T? item)
    {
        if (item is null)
        {
            return;
        }

        if (_subscribedItems.Add(item))
        {
            item.PropertyChanged += OnItemPropertyChanged;
        }
    }

    private void UnsubscribeFromItem(T? item)
    {
        if (item is null)
        {
            return;
        }

        if (_subscribedItems.Remove(item))
        {
            item.PropertyChanged -= OnItemPropertyChanged;
        }
    }

    private void UnsubscribeFromAllItems()
    {
        foreach (var item in _subscribedItems)
        {
            item.PropertyChanged -= OnItemPropertyChanged;
        }

        _subscribedItems.Clear();
    }

    private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_isApplyingValues)
        {
            return;
        }

        if (sender is not T changedItem)
        {
            return;
        }

        // The property name check comes before the selection walk, so unlisted properties cost no
        // loop over the selected rows.
        if (!_broadcastProperties.Contains(e.PropertyName!))
        {
            return;
        }

        if (_grid.SelectedItems is not IList selectedItems || selectedItems.Count <= 1)
        {
            return;
        }

        // A change on a row outside the selection, such as one set from code, is ignored.
        var changedSelected = false;
        foreach (var selectedItem in selectedItems)
        {
            if (ReferenceEquals(selectedItem, changedItem))
            {
                changedSelected = true;
                break;
            }
        }

        if (!changedSelected)
        {
            return;
        }

        // Rows that are not T are skipped. The flag is cleared in finally so a throwing delegate
        // cannot leave broadcasting switched off. Example: three rows are selected and one changes
        // a listed property; the delegate runs twice, once for each other row.
        _isApplyingValues = true;
        try
        {
            foreach (var selectedItem in selectedItems)
            {
                if (selectedItem is not T targetItem || ReferenceEquals(targetItem, changedItem))
                {
                    continue;
                }

                _applyToTarget(changedItem, targetItem, e.PropertyName!);
            }
        }
        finally
        {
            _isApplyingValues = false;
        }
    }
    /// <summary>
    /// Reference-only equality comparer used for subscribed INotifyPropertyChanged items.
    /// </summary>
    public sealed class ReferenceEqualityComparer : IEqualityComparer<T>
    {
        /// <summary>
        /// Singleton instance of <see cref="ReferenceEqualityComparer"/>.
        /// </summary>
        public static readonly ReferenceEqualityComparer Instance = new();

        private ReferenceEqualityComparer()
        {
        }

        /// <inheritdoc />
        public bool Equals(T? x, T? y) => ReferenceEquals(x, y);

        /// <inheritdoc />
        public int GetHashCode(T obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
    }
}
