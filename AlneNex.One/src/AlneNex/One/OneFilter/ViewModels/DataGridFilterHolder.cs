/*
 * When the tabs' grid export may run (written from its callers, the export commands of the Filter
 * and Rules & Sets tabs): only when the grid has rows.
 */
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.ViewModels
{
    internal static class DataGridFilterHolder
    {
        internal static bool CustomActionCanExecuteMethod(DataGrid grid) => grid != null && grid.Items.Count > 0;
    }
}
