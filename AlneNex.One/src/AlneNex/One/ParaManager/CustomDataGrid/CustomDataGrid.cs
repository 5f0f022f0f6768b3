/*
 * Extends the WPF DataGrid so its selection can be bound. Each selection change copies the grid's
 * SelectedItems into the SelectedItemsList dependency property, whose change callback is
 * PropertyCallbackHolder.Callback.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

using Support;

namespace AlneNex.One.ParaManager.CustomDataGrid
{
    public class CustomDataGrid : DataGrid
    {
        public CustomDataGrid() : base()
        {
            SelectionChanged += CustomDataGrid_SelectionChanged;
        }

        // Using a DependencyProperty as the backing store for SelectedItemsList.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedItemsListProperty =
            DependencyProperty.Register(
                "SelectedItemsList",
                typeof(IList),
                typeof(CustomDataGrid),
                new PropertyMetadata(PropertyCallbackHolder.Callback));

        private void CustomDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes the grid's SelectedItems collection itself rather than a snapshot of its
            // items, so a bound source receives that list object.
            this.SelectedItemsList = SelectedItems;
        }

        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }
    }
}
