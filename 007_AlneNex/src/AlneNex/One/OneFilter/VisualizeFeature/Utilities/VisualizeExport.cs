/*
 * The colour tab's export (written from its caller, the tab's export drop-down): the given rows as
 * one line each (category, family, type, parameter value, element count) under a header line,
 * written to an Excel workbook or a CSV file the user picks, or to a workbook in a temporary folder
 * uploaded to the root of the user's Google Drive.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services.GoogleDrive;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using Support;
using Syncfusion.XlsIO;

namespace AlneNex.One.OneFilter.VisualizeFeature
{
    internal static class VisualizeExport
    {
        internal static void ExportToExcelWorkbook(this Document document, IEnumerable<ElementsCollection> rows, bool csv, bool googleDrive)
        {
            var lines = GetLines(rows);
            var fileName = string.Concat((document.Title ?? string.Empty).Split(Path.GetInvalidFileNameChars()));

            if (csv)
            {
                var dialog = new Microsoft.Win32.SaveFileDialog { FileName = $"{fileName}.csv", Filter = "CSV (*.csv)|*.csv" };
                if (dialog.ShowDialog() == true)
                    File.WriteAllLines(dialog.FileName, lines.Select(l => string.Join(",", l.Select(ToCsv))));
                return;
            }

            string path;
            if (googleDrive)
            {
                path = Path.Combine(Path.GetTempPath(), $"{fileName}.xlsx");
            }
            else
            {
                var dialog = new Microsoft.Win32.SaveFileDialog { FileName = $"{fileName}.xlsx", Filter = "Excel (*.xlsx)|*.xlsx" };
                if (dialog.ShowDialog() != true)
                    return;
                path = dialog.FileName;
            }

            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Create(new[] { "OneFilter" });
                var sheet = workbook.Worksheets["OneFilter"];
                for (var row = 0; row < lines.Count; row++)
                    for (var column = 0; column < lines[row].Count; column++)
                        sheet.Range[row + 1, column + 1].Value = lines[row][column];
                workbook.SaveAs(path);
                workbook.Close();
            }

            if (googleDrive)
                GoogleDriveManager.Upload(new PluginInfo { Name = "OneFilter", Logger = Log.Instance }, path, null, true, GoogleDriveManager.WorkbookMimeType);
        }

        /// <summary>
        /// The header line, then one line per row.
        /// </summary>
        private static List<List<string>> GetLines(IEnumerable<ElementsCollection> rows)
        {
            var lines = new List<List<string>> { new List<string> { "Category", "Family", "Type", "Value", "Count" } };
            lines.AddRange(rows.Select(r => new List<string> { r.CategoryName, r.FamilyName, r.TypeName, r.ParameterValue, r.InstanceCount.ToString() }));
            return lines;
        }

        private static string ToCsv(string value) =>
            value != null && (value.Contains(',') || value.Contains('"')) ? $"\"{value.Replace("\"", "\"\"")}\"" : value;
    }
}
