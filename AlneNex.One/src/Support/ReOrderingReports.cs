/*
 * Where the reordering tool writes its report workbooks. GetValidFolderPath asks the user for the
 * destination in a save dialog that proposes the document's name followed by the report suffix,
 * and gives null when the dialog is cancelled. ReportExcelExporter writes the failed-parameter
 * reports of the rule dialog there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models.Reports;

namespace Support;

internal static class PathValidation
{
    /// <summary>
    /// The document's title with the characters a file name can't hold removed.
    /// </summary>
    internal static string GetValidFileName(UIDocument uiDocument)
    {
        var title = uiDocument?.Document?.Title ?? string.Empty;
        return string.Concat(title.Split(Path.GetInvalidFileNameChars()));
    }

    internal static string GetValidFolderPath(string folder, string fileName, string suffix)
    {
        var dialog = new Microsoft.Win32.SaveFileDialog
        {
            InitialDirectory = folder,
            FileName = $"{fileName}_{suffix}.xlsx",
            Filter = "Excel (*.xlsx)|*.xlsx",
        };
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
}

/// <summary>
/// Suffix of the report workbook's name.
/// </summary>
internal static class ZqHolder
{
    public static string Value => nameof(Value);
}

internal static class ReportExcelExporter
{
    internal static bool Export(IEnumerable<FailedParameterReport> reports)
    {
        var path = PathValidation.GetValidFolderPath(string.Empty, PathValidation.GetValidFileName(AppState.ActiveUIDocument), ZqHolder.Value);
        if (string.IsNullOrEmpty(path)) return false;
        return SyncfusionExcel.ExportWarnings(reports.Cast<Report>().ToList(), ReportColumn.GetColumns(typeof(FailedParameterReport)), path);
    }
}
