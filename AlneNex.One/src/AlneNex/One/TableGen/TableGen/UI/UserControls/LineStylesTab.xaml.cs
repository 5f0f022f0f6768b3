/*
 * Code-behind for the line styles tab, whose DataGrid raises its Sorting event into
 * OnDataGridSorting. The handler replaces the grid's built-in sort with an ExpressionViewComparer
 * assigned as CustomSort on the bound ListCollectionView. It flips the direction on each header
 * click and marks the event handled. The comparer here gets false as its third argument, where the
 * text styles tab passes true.
 */
using System.ComponentModel;
using System.Windows.Controls;
using AlneNex.One.TGDatabaseLayer;

#region Namespaces
using System.Windows.Controls;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.Commons.Interfaces;
using Autodesk.Revit.DB;
using System.Windows;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.Commons.Utilities;

#endregion Namespaces

namespace AlneNex.One.TableGen.TableGen.UI.UserControls
{
    public partial class LineStylesTab
    {
        #region Constructor
        public LineStylesTab()
        {
            InitializeComponent();
        }
        #endregion Constructor

        /// <summary>
        /// Returns without setting Handled when the sender is not a DataGrid, the items are not a
        /// ListCollectionView, or the column has no sort member path, so the DataGrid's default
        /// sorting still runs in those cases.
        /// </summary>
        public void OnDataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // Retrieve the sender object, DataGrid
            var dataGrid = sender as DataGrid;
            if (dataGrid == null)
            {
                return;
            }

            // Get the DataGrid's bound data - a CollectionView
            var collectionView = dataGrid.ItemsSource as System.Windows.Data.ListCollectionView;
            if (collectionView == null)
            {
                return;
            }

            // Extract out the sorting name
            var sortName = e.Column?.SortMemberPath ?? string.Empty;
            if (string.IsNullOrWhiteSpace(sortName))
            {
                return;
            }

            // Extract out the sorting direction
            var prevSortDirection = e.Column.SortDirection;
            // Ascending becomes Descending, while Descending or null (a column not sorted yet)
            // becomes Ascending. The chosen direction is written back to the column so the next
            // click toggles from it and the header shows the matching arrow.
            var newSortDirection = (prevSortDirection ==
                System.ComponentModel.ListSortDirection.Ascending &&
                prevSortDirection != null)
                ? System.ComponentModel.ListSortDirection.Descending
                : System.ComponentModel.ListSortDirection.Ascending;

            // Apply the sort on the collection view
            collectionView.CustomSort = new ExpressionViewComparer(
                e.Column.SortMemberPath, newSortDirection, false);

            // Save the sort information
            e.Column.SortDirection = newSortDirection;

            // Handle the sorting manually
            e.Handled = true;
        }
    }
}
