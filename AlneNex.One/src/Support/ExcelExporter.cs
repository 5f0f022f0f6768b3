/*
 * Writes OneFilter's report rows (written from ReportViewModel, its caller) to a workbook the
 * user picks in a save dialog, with the report grid's columns; nothing is written when the dialog
 * is cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.CommonLibrary.Models;

namespace Support;

internal static class ExcelExporter
{
    internal static bool Export(IEnumerable<OFReport> reports)
    {
        var path = PathValidation.GetValidFolderPath(string.Empty, nameof(AlneNex.One.OneFilter), nameof(OFReport));
        if (string.IsNullOrEmpty(path)) return false;
        return SyncfusionExcel.ExportWarnings(reports.Cast<Report>().ToList(), ReportColumn.GetColumns(typeof(OFReport)), path);
    }
}
