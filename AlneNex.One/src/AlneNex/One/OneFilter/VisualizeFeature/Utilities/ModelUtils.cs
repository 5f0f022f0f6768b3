/*
 * Saves the colour tab's report list (written from its caller, the reports window's save command):
 * a workbook the user places, one line per report (category, message) under a header line.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using Syncfusion.XlsIO;

namespace AlneNex.One.OneFilter.VisualizeFeature
{
    internal static class ModelUtils
    {
        internal static void SaveReports(Window owner, IEnumerable<Report> reports)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = "Reports.xlsx", Filter = "Excel (*.xlsx)|*.xlsx" };
            if (dialog.ShowDialog(owner) != true)
                return;

            using var engine = new ExcelEngine();
            var workbook = engine.Excel.Workbooks.Create(new[] { "Reports" });
            var sheet = workbook.Worksheets["Reports"];
            sheet.Range[1, 1].Value = nameof(Report.Category);
            sheet.Range[1, 2].Value = nameof(Report.ErrorMessage);
            var row = 2;
            foreach (var report in reports)
            {
                sheet.Range[row, 1].Value = report.Category;
                sheet.Range[row, 2].Value = report.ErrorMessage;
                row++;
            }

            workbook.SaveAs(dialog.FileName);
            workbook.Close();
        }
    }
}
