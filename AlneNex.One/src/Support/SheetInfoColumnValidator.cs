/*
 * Accepts a sheet-info column only when a selectable parameter with the same label and kind
 * exists; otherwise it returns a missing-parameter report.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Helpers.Excel;

namespace Support;

internal partial class SheetInfoColumnValidator : SheetColumnValidatorBase<SheetInfo>
{
    /// <inheritdoc />
    public override bool ValidateColumn(ColumnInfo column, out WarningReport? report)
    {
        report = null;

        var parameter = FindSelectionParameter(column);
        if (parameter == null)
        {
            report = CreateMissingReport(column.GetColumnLabel());
            return false;
        }

        return true;
    }
}
