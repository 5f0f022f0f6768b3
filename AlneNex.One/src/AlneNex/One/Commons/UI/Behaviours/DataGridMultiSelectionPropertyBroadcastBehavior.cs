/*
 * Copies an edited value from one selected DataGrid row to every other selected row, but only for
 * public properties marked with BroadcastPropertyAttribute. Once the grid is loaded, the behavior
 * watches its ItemsSource, the collection under it, and the PropertyChanged event of every row. A
 * row's change is passed on only when more than one row is selected and the changed row is one of
 * them. A resolver interface on the target row gets the first chance to handle each copy;
 * otherwise the value is copied by reflection through two static caches shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.Commons.UI.Behaviours;

/// <summary>
/// Propagates changed attributed property values to other selected items in a DataGrid.
/// </summary>
public sealed class DataGridMultiSelectionPropertyBroadcastBehavior : Behavior<DataGrid>
{
    /// <summary>
    /// Points at the unwrapped source collection, not the CollectionView, so adds and removes are
    /// seen on the real list.
    /// </summary>
    private INotifyCollectionChanged? _sourceCollectionChanged;
    private IEnumerable? _sourceCollection;
    private bool _isLoaded;
    /// <summary>
    /// Set while values are being written to other rows, so the PropertyChanged events those writes
    /// raise are not broadcast again.
    /// </summary>
    private bool _isApplyingValues;
    /// <summary>
    /// Compared by reference, so each row gets exactly one handler even when rows override Equals.
    /// </summary>
    private readonly HashSet<INotifyPropertyChanged> _subscribedItems = new(ReferenceComparer.Instance);
    /// <summary>
    /// Static and shared by every behavior instance, so both caches are only read or written under
    /// a lock on themselves.
    /// </summary>
    private static readonly Dictionary<Type, string[]> _attributePropertyCache = new();
    private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> _propertyInfoCache = new();

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
        // When the behavior is attached after the grid has loaded, Loaded will not fire again, so
        // subscription starts here.
        if (AssociatedObject.IsLoaded)
        {
            SubscribeToItemsSource();
        }
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject is not null)
        {
            AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
            AssociatedObject.Unloaded -= OnAssociatedObjectUnloaded;
        }

        UnsubscribeFromItemsSource();

        base.OnDetaching();
    }

    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e)
    {
        SubscribeToItemsSource();
    }

    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs e)
    {
        UnsubscribeFromItemsSource();
    }

    /// <summary>
    /// The _isLoaded flag makes repeated Loaded events, or Loaded after OnAttached, register the
    /// ItemsSource handler only once.
    /// </summary>
    private void SubscribeToItemsSource()
    {
        if (_isLoaded)
        {
            return;
        }

        _isLoaded = true;
        var descriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(DataGrid));
        descriptor?.AddValueChanged(AssociatedObject, OnItemsSourceChanged);
        SubscribeToSourceCollection();
    }

    private void UnsubscribeFromItemsSource()
    {
        // Even when not loaded, any collection and row subscriptions are still dropped so nothing
        // keeps firing after unload or detach.
        if (!_isLoaded)
        {
            UnsubscribeFromSourceCollection();
            return;
        }

        _isLoaded = false;

        if (AssociatedObject is not null)
        {
            var descriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            descriptor?.RemoveValueChanged(AssociatedObject, OnItemsSourceChanged);
        }

        UnsubscribeFromSourceCollection();
    }

    /// <summary>
    /// Fires on every ItemsSource replacement; SubscribeToSourceCollection drops the old collection
    /// first, so only the new one stays observed.
    /// </summary>
    private void OnItemsSourceChanged(object sender, EventArgs e)
    {
        SubscribeToSourceCollection();
    }

    private void SubscribeToSourceCollection()
    {
        UnsubscribeFromSourceCollection();

        var itemsSource = AssociatedObject?.ItemsSource;
        if (itemsSource is null)
        {
            return;
        }

        // A CollectionView wraps sorting and filtering, so its SourceCollection is used to reach
        // every row, including rows filtered out of view.
        _sourceCollection = (itemsSource as CollectionView)?.SourceCollection ?? itemsSource;

        _sourceCollectionChanged = _sourceCollection as INotifyCollectionChanged;
        if (_sourceCollectionChanged is not null)
        {
            _sourceCollectionChanged.CollectionChanged += OnSourceCollectionChanged;
        }

        foreach (var item in _sourceCollection)
        {
            if (item is INotifyPropertyChanged itemWithPropertyChanges)
            {
                SubscribeToItem(itemWithPropertyChanges);
            }
        }
    }

    private void UnsubscribeFromSourceCollection()
    {
        if (_sourceCollectionChanged is not null)
        {
            _sourceCollectionChanged.CollectionChanged -= OnSourceCollectionChanged;
            _sourceCollectionChanged = null;
        }

        _sourceCollection = null;
        UnsubscribeFromAllItems();
    }

    private void OnSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Reset carries no item lists, so every subscription is dropped and the whole collection
        // is scanned again.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            UnsubscribeFromAllItems();
            if (_sourceCollection is not null)
            {
                foreach (var item in _sourceCollection)
                {
                    if (item is INotifyPropertyChanged itemWithPropertyChanges)
                    {
                        SubscribeToItem(itemWithPropertyChanges);
                    }
                }
            }
            return;
        }

        // Old items are removed before new ones are added, so a Move, which lists the same row in
        // both, ends with that row still subscribed.
        if (e.OldItems is not null)
        {
            foreach (var item in e.OldItems.OfType<INotifyPropertyChanged>())
            {
                UnsubscribeFromItem(item);
            }
        }

        if (e.NewItems is not null)
        {
            foreach (var item in e.NewItems.OfType<INotifyPropertyChanged>())
            {
                SubscribeToItem(item);
            }
        }
    }

    private void SubscribeToItem(INotifyPropertyChanged? item)
    {
        if (item is null)
        {
            return;
        }

        if (_subscribedItems.Add(item))
        {
            item.PropertyChanged += OnVmPropertyChanged;
        }
    }

    private void UnsubscribeFromItem(INotifyPropertyChanged? item)
    {
        if (item is null)
        {
            return;
        }

        if (_subscribedItems.Remove(item))
        {
            item.PropertyChanged -= OnVmPropertyChanged;
        }
    }

    private void UnsubscribeFromAllItems()
    {
        foreach (var item in _subscribedItems)
        {
            item.PropertyChanged -= OnVmPropertyChanged;
        }

        _subscribedItems.Clear();
    }

    private void OnVmPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_isApplyingValues)
        {
            return;
        }

        // AssociatedObject is null once the behavior has detached.
        if (sender is not INotifyPropertyChanged changedItem || AssociatedObject is null)
        {
            return;
        }

        var selectedItems = AssociatedObject.SelectedItems;
        // With one row or none selected there is nothing to copy to.
        if (selectedItems is null || selectedItems.Count <= 1)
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

        // The list of marked properties is looked up by the changed row's runtime type, so a
        // subclass's own marked properties count.
        var attrProps = GetBroadcastableProperties(changedItem.GetType());
        if (attrProps is null || attrProps.Length == 0)
        {
            return;
        }

        if (Array.IndexOf(attrProps, e.PropertyName) < 0)
        {
            return;
        }

        // The flag is cleared in finally so a throwing setter cannot leave broadcasting switched
        // off. Example: rows A, B and C are selected and A's marked property changes; B and C are
        // set, and the PropertyChanged events they raise return at the first check.
        _isApplyingValues = true;
        try
        {
            foreach (var selectedItem in selectedItems)
            {
                if (selectedItem is null || ReferenceEquals(selectedItem, changedItem))
                {
                    continue;
                }

                ApplyChangedPropertyToTarget(changedItem, selectedItem, e.PropertyName!);
            }
        }
        finally
        {
            _isApplyingValues = false;
        }
    }

    /// <summary>
    /// A target implementing IRowPropertyBroadcastResolver that returns true has handled the change
    /// itself and the reflection copy is skipped; false falls through to the copy.
    /// </summary>
    private static void ApplyChangedPropertyToTarget(object source, object target, string propertyName)
    {
        if (target is IRowPropertyBroadcastResolver resolver &&
            resolver.TryApplyBroadcast(source, propertyName))
        {
            return;
        }

        ApplyPropertyToTarget(source, target, propertyName);
    }

    /// <summary>
    /// Source and target can be of different types, so the property is looked up on each type by
    /// name.
    /// </summary>
    private static void ApplyPropertyToTarget(object source, object target, string propertyName)
    {
        var sourcePropInfo = GetReadableProperty(source.GetType(), propertyName);
        var targetPropInfo = GetWritableProperty(target.GetType(), propertyName);

        if (sourcePropInfo is null || targetPropInfo is null)
        {
            return;
        }

        // The copy needs the target property to accept the source property's type: a string source
        // into an object target passes, an object source into a string target is skipped.
        if (!targetPropInfo.PropertyType.IsAssignableFrom(sourcePropInfo.PropertyType))
        {
            return;
        }

        var sourceValue = sourcePropInfo.GetValue(source);
        targetPropInfo.SetValue(target, sourceValue);
    }

    private static string[] GetBroadcastableProperties(Type viewModelType)
    {
        lock (_attributePropertyCache)
        {
            if (_attributePropertyCache.TryGetValue(viewModelType, out var cached))
            {
                return cached;
            }

            // Inherited attributes count, so a property marked in a base type is broadcast from
            // derived rows as well.
            var properties = viewModelType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.IsDefined(typeof(BroadcastPropertyAttribute), inherit: true))
                .Select(p => p.Name)
                .ToArray();

            _attributePropertyCache[viewModelType] = properties;
            return properties;
        }
    }

    private static PropertyInfo? GetWritableProperty(Type viewModelType, string propertyName)
    {
        var prop = GetPropertyInfo(viewModelType, propertyName);
        if (prop is null)
        {
            return null;
        }

        return prop.CanWrite ? prop : null;
    }

    private static PropertyInfo? GetReadableProperty(Type viewModelType, string propertyName)
    {
        var prop = GetPropertyInfo(viewModelType, propertyName);
        if (prop is null)
        {
            return null;
        }

        return prop.CanRead ? prop : null;
    }

    /// <summary>
    /// Lookups that find nothing are cached too, as null entries, so a missing name is not looked
    /// up again on the same type.
    /// </summary>
    private static PropertyInfo? GetPropertyInfo(Type viewModelType, string propertyName)
    {
        if (viewModelType is null || string.IsNullOrWhiteSpace(propertyName))
        {
            return null;
        }

        lock (_propertyInfoCache)
        {
            if (!_propertyInfoCache.TryGetValue(viewModelType, out var propertyCache))
            {
                propertyCache = new Dictionary<string, PropertyInfo>(StringComparer.Ordinal);
                _propertyInfoCache[viewModelType] = propertyCache;
            }

            if (!propertyCache.TryGetValue(propertyName, out var propertyInfo))
            {
                propertyInfo = viewModelType.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                propertyCache[propertyName] = propertyInfo!;
            }

            return propertyInfo;
        }
    }

    /// <summary>
    /// Uses object identity and the runtime's identity hash, so a row's hash stays fixed while its
    /// properties change and it can still be found and removed from the set.
    /// </summary>
    private sealed class ReferenceComparer : IEqualityComparer<INotifyPropertyChanged>
    {
        public static readonly ReferenceComparer Instance = new();

        private ReferenceComparer()
        {
        }

        public bool Equals(INotifyPropertyChanged? x, INotifyPropertyChanged? y) => ReferenceEquals(x, y);

        public int GetHashCode(INotifyPropertyChanged obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
    }
}
