/*
 * Mirrors the ListBox's multi-selection into the bindable IList property SelectedItemsList, and
 * pushes lists set on that property back into the selection. The constructor hooks
 * SelectionChanged, which copies SelectedItems into the property. The property's change callback
 * then passes the new value to SetSelectedItems.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.UI.Base;

/// <summary>
/// Minimal DataGrid-like ListBox that exposes selection as an IList property
/// </summary>
public class BaseListBox : ListBox
{
    public BaseListBox()
    {
        SelectionChanged += BaseDataGrid_SelectionChanged;
    }

    #region SelectedItemsList DependencyProperty

    public static readonly DependencyProperty SelectedItemsListProperty =
        DependencyProperty.Register("SelectedItemsList",
            typeof(IList),
            typeof(BaseListBox),
            new PropertyMetadata(default(IList), OnValuePropertyChanged));

    private void BaseDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // This assigns the same live SelectedItems object each time. WPF raises no change callback
        // when a dependency property gets an identical value, so the callback normally runs only
        // on the first assignment or when a binding supplies a different list.
        SelectedItemsList = SelectedItems;
    }

    public IList SelectedItemsList
    {
        get => (IList)GetValue(SelectedItemsListProperty);
        set => SetValue(SelectedItemsListProperty, value);
    }

    private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not BaseListBox instance)
            return;

        instance.SetSelectedItems(e.NewValue as IEnumerable);
    }

    #endregion
}
