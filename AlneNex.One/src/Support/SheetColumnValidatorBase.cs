/*
 * Base for checks on sheet spreadsheet columns. Derived classes decide whether a column is usable
 * by looking it up among the selectable parameters with FindSelectionParameter. They build
 * warnings with the shared report helpers. ValidateValue is shared: it accepts any cell unless the
 * column maps to a number-stored selection parameter and the text parses as a number in neither
 * the current nor the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlneNex.One.Commons.Enums;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Helpers.Excel;

namespace Support;

internal abstract partial class SheetColumnValidatorBase<T> : IValueValidator where T : ISheetModel
{
    /// <summary>
    /// This must be assigned before FindSelectionParameter runs, which enumerates it without a null
    /// check.
    /// </summary>
    protected IReadOnlyCollection<SelectionParameter> SelectionParameters;
    protected readonly HashSet<string> Lookups = new(StringComparer.OrdinalIgnoreCase);

    private readonly HashSet<string> _dimensionLookups;
    
    protected SheetColumnValidatorBase(IEnumerable<string>? dimensionLookups)
    {
        // Null and empty names are dropped, and lookups ignore case.
        _dimensionLookups = new(dimensionLookups?.Where(f=>!string.IsNullOrEmpty(f)) ?? Array.Empty<string>(), StringComparer.OrdinalIgnoreCase);
    }
    
    public abstract bool ValidateColumn(ColumnInfo column, out WarningReport? report);

    /// <inheritdoc />
    public bool ValidateValue(ParameterModel parameter, string value, ICollection<WarningReport>? reports)
    {
        // Only selection parameters stored as Double are checked; every other parameter passes
        // unchecked.
        if (parameter?.AsSelection() == null)
            return true;

        if (parameter.AsSelection()?.StorageType != Autodesk.Revit.DB.StorageType.Double)
            return true;

        // An empty cell or the text "null" counts as no value and passes.
        if (string.IsNullOrEmpty(value) || string.Equals(value, "null", StringComparison.OrdinalIgnoreCase))
            return true;

        // The current culture is tried first, then the invariant culture. So "2.5" passes even
        // where the local decimal mark is a comma, and "1e3" passes through AllowExponent.
        if (Double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out _))
            return true;
        
        if (Double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out _))
            return true;
        
        // The report has no message lines; it only marks a validation error.
        reports?.Add(new WarningReport { State = ReportStates.Error });
        
        return false;
    }
    
    /// <summary>
    /// Returns the first parameter whose label matches the column label ignoring case and whose
    /// kind matches the column. A project-information column only matches project-information
    /// parameters, and any other column only matches the rest. Returns null when the column is null
    /// or nothing matches.
    /// </summary>
    protected SelectionParameter? FindSelectionParameter(ColumnInfo? column)
    {
        if (column == null)
            return null;

        Func<SelectionParameter, bool> predicate;
        if (column.IsProjectInformation())
            predicate = f => f.ParameterType() == SelectionParameterType.ProjectInformation;
        else
            predicate = f => f.ParameterType() != SelectionParameterType.ProjectInformation;
        
        return SelectionParameters
            .FirstOrDefault(f => string.Equals(
                f.ParameterLabel(), column.GetColumnLabel(), StringComparison.OrdinalIgnoreCase)
                                 && predicate(f));
    }
    
    protected WarningReport CreateMissingReport(string columnName)
    {
        var report = new WarningReport { State = ReportStates.Error };
        
        report.AddLine(Translations.Message_NONEParameterValidationMissing, columnName);
        
        return report;
    }
    
    protected WarningReport CreateReadOnlyReport(string value)
    {
        var report = new WarningReport { State = ReportStates.Error };
        
        report.AddLine(Translations.Message_NONEParameterValidationMissingLookupValue, value);
        
        return report;
    }
}
