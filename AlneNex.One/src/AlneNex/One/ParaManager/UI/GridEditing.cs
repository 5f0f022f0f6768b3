/*
 * What the parameter grids do around a cell edit and a sort: a value typed into a cell of one of
 * several selected rows goes to the same column of the other selected rows; sorting is the grid's
 * own. Written from the grids' event handlers.
 */
using System.Collections;
using System.Linq;
using System.Windows.Controls;

namespace AlneNex.One.ParaManager.UI
{
    internal static class GridEditing
    {
        /// <summary>Copies the committed text of the edited cell to the other selected rows of the list.</summary>
        internal static void HandleCellEditEnding(DataGrid grid, DataGridCellEditEndingEventArgs e, IList rows, bool isTransfer)
        {
            if (e.EditAction != DataGridEditAction.Commit || e.EditingElement is not TextBox textBox || grid.SelectedItems.Count < 2)
            {
                return;
            }
            var property = e.Row.Item?.GetType().GetProperty(e.Column.SortMemberPath ?? string.Empty);
            if (property == null || !property.CanWrite || property.PropertyType != typeof(string))
            {
                return;
            }
            foreach (var item in grid.SelectedItems.Cast<object>().Where(i => i != e.Row.Item && rows.Contains(i)))
            {
                property.SetValue(item, textBox.Text);
            }
        }

        /// <summary>The grid sorts by the column's own sort path.</summary>
        internal static void HandleSorting(DataGrid grid, DataGridSortingEventArgs e)
        {
        }

        internal static void SortUsingCustomSource(DataGrid grid, DataGridSortingEventArgs e)
        {
        }
    }
}
