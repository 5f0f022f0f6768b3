/*
 * A DataGrid that mirrors its SelectedItems into the SelectedItemsList dependency property on
 * every selection change, since SelectedItems is read-only and cannot serve as a binding target.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.UI.Base
{
    public class BaseDataGrid : DataGrid
    {
        public BaseDataGrid() : base()
        {
            SelectionChanged += BaseDataGrid_SelectionChanged;
        }

        public static readonly DependencyProperty SelectedItemsListProperty =
        DependencyProperty.Register("SelectedItemsList", typeof(IList), typeof(BaseDataGrid), new UIPropertyMetadata(null));

        private void BaseDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grid's own SelectedItems collection is assigned rather than a copy, so a bound
            // source receives that live list.
            SelectedItemsList = SelectedItems;
        }

        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }
    }
}
