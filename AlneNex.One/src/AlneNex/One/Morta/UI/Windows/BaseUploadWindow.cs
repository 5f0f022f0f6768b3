/*
 * Base window for the upload windows: its constructor sizes the window, and it offers a DataGrid
 * sorting handler that derived windows call from their grid's Sorting event. The handler replaces
 * the grid's own column sort with a sort on each row item's Index property, so clicking a sortable
 * header toggles the rows between ascending and descending row order.
 */
using AlneNex.One.Commons.WindowControl;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.Morta.UI.Windows
{
    public class BaseUploadWindow : AlneNexWindow
    {
        public BaseUploadWindow()
        {
            this.SetWindowSize();
        }

        /// <summary>
        /// Example: a column with no sort arrow yet takes the else branch and shows items with
        /// Index 3, 1, 2 as 1, 2, 3; the next click finds Ascending and shows 3, 2, 1.
        /// </summary>
        public void DataGridColumnSort(object sender, DataGridSortingEventArgs e)
        {
            System.Windows.Controls.DataGrid? dataGrid = sender as System.Windows.Controls.DataGrid;
            if (dataGrid != null)
            {
                ListCollectionView dataView = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource) as ListCollectionView;
                if (e.Column != null)
                {
                    if (e.Column.CanUserSort == true)
                    {
                        // Only columns whose Tag is unset or "0" get the Index sort; any other Tag
                        // leaves the event unhandled, so the grid sorts that column its own way.
                        if (e.Column.GetValue(FrameworkElement.TagProperty) == null || e.Column.GetValue(FrameworkElement.TagProperty).ToString() == "0")
                        {
                            if (e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending)
                            {
                                dataView?.SortDescriptions.Clear();
                                SortDescription sd = new SortDescription("Index", ListSortDirection.Descending);
                                dataView?.SortDescriptions.Add(sd);
                                e.Column.SortDirection = System.ComponentModel.ListSortDirection.Descending;
                            }
                            else
                            {
                                dataView?.SortDescriptions.Clear();
                                SortDescription sd = new SortDescription("Index", ListSortDirection.Ascending);
                                dataView?.SortDescriptions.Add(sd);
                                e.Column.SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                            }

                            // Marking the event handled stops the grid from applying its default
                            // sort on top of the Index sort.
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
