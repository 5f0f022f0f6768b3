/*
 * Checks placeholder-sheet columns more strictly than sheet-info columns. Project-information
 * columns are always rejected, and a matching parameter must exist and be writable. Each rejection
 * returns false with one report explaining it.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Helpers.Excel;

namespace Support;

internal partial class PlaceholderColumnValidator : SheetColumnValidatorBase<PlaceholderSheet>
{
    /// <inheritdoc />
    public override bool ValidateColumn(ColumnInfo column, out WarningReport? report)
    {
        report = null;

        // This test comes before the lookup, so a project-information column fails even when a
        // matching parameter exists.
        if (column.IsProjectInformation())
        {
            report = BuildMissingNonLookupParameterReport(column.GetColumnLabel());
            return false;
        }

        var parameter = FindSelectionParameter(column);
        if (parameter == null)
        {
            report = CreateMissingReport(column.GetColumnLabel());
            return false;
        }

        // A read-only parameter is rejected even though it exists.
        if (parameter.IsReadOnly())
        {
            report = CreateReadOnlyReport(parameter.ParameterLabel());
            return false;
        }

        return true;
    }
}
