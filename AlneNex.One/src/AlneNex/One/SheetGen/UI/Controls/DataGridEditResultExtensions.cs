/*
 * Applies the outcome of a checked cell edit to the grid: a reverted edit gets its original text
 * back, and a committed one is committed with the grid's CellEditEnding handler off meanwhile, as
 * the commit raises that event again.
 */
using System;
using System.Windows.Controls;
using Support;

namespace AlneNex.One.SheetGen.UI.Controls;

internal static class DataGridEditResultExtensions
{
    internal static void ApplyEditResult(this DataGrid grid, EventHandler<DataGridCellEditEndingEventArgs> cellEditEnding, EditValidationResult result)
    {
        if (result.ShouldRevert && result.EditingElement != null)
            result.EditingElement.Text = result.OriginalValue;
        if (!result.ShouldCommit)
            return;
        grid.CellEditEnding -= cellEditEnding;
        grid.CommitEdit(DataGridEditingUnit.Row, true);
        grid.CellEditEnding += cellEditEnding;
    }
}
