/*
 * Code-behind for the text styles tab, whose DataGrid raises its Sorting event into
 * OnDataGridSorting. The handler replaces the grid's built-in sort with an ExpressionViewComparer
 * on the bound ListCollectionView. It toggles the direction per click and sets Handled so WPF does
 * not sort again. It matches the line styles handler except that the comparer's third argument is
 * true.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.TableGenManagers;
using System.Windows.Controls;
using System.ComponentModel;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Utilities;

namespace AlneNex.One.TableGen.TableGen.UI.UserControls
{
    public partial class TextStylesTab
    {
        #region Constructor
        public TextStylesTab()
        {
            InitializeComponent();
        }
        #endregion Constructor

        /// <summary>
        /// Leaves the event unhandled, so default DataGrid sorting applies, when the sender, its
        /// ItemsSource or the column's sort member path is not usable.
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
            // A column with no direction or a descending one sorts ascending next, and an
            // ascending one sorts descending. Storing the result on the column keeps this toggle
            // going across clicks.
            var newSortDirection = (prevSortDirection ==
                System.ComponentModel.ListSortDirection.Ascending &&
                prevSortDirection != null)
                ? System.ComponentModel.ListSortDirection.Descending
                : System.ComponentModel.ListSortDirection.Ascending;

            // Apply the sort on the collection view
            collectionView.CustomSort = new ExpressionViewComparer(
                e.Column.SortMemberPath, newSortDirection, true);

            // Save the sort information
            e.Column.SortDirection = newSortDirection;

            // Handle the sorting manually
            e.Handled = true;
        }
    }
}
