/*
 * Writes the sheet manager's report rows to a workbook: the first row brings the localized
 * headers in the shared header style, each report then fills the worksheet row below its index.
 * Without a path the user picks the file in a save dialog; a cancelled dialog writes nothing.
 */
using System.Collections.Generic;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen.Models;
using Microsoft.Win32;
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen.Services;

internal static class ExcelGeneration
{
    public static string Generate<TReport>(IEnumerable<TReport> reports) where TReport : SheetGenReport
    {
        var dialog = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx", FileName = typeof(TReport).Name };
        return dialog.ShowDialog() == true ? Generate(reports, dialog.FileName) : null;
    }

    public static string Generate<TReport>(IEnumerable<TReport> reports, string path) where TReport : SheetGenReport
    {
        using (var engine = new ExcelEngine())
        {
            var workbook = engine.Excel.Workbooks.Create(1);
            SyncfusionBaseStyle.CreateStyles(workbook);
            var worksheet = workbook.Worksheets[0];
            int row = 1;
            foreach (var report in reports)
                report.SetValuesOnExcel(worksheet, row++);
            workbook.SaveAs(path);
            workbook.Close();
        }

        return path;
    }
}
