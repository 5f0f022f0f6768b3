/*
 * Writes export series to an Excel workbook, one sheet per series. With the mapping, the first row
 * (hidden) keeps the marker and each column's parameter key, the first column (hidden) each row's
 * element UniqueId, the second row the headers, and the values start in row 3; that is what
 * WorkbookImporter reads back. Without the mapping the sheet is a plain table: headers in row 1,
 * values below.
 */
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XlsIO;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Core
{
    public static class WorkbookWriter
    {
        public const string Marker = "SheetLink";

        /// <summary>False when there is nothing to write.</summary>
        public static bool Write(ExcelSettings settings, string filePath)
        {
            if (settings?.Series == null || settings.Series.Count == 0 || string.IsNullOrEmpty(filePath)) return false;
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Create(SheetNames(settings.Series).ToArray());
                for (var i = 0; i < settings.Series.Count; i++)
                {
                    WriteSheet(workbook.Worksheets[i], settings.Series[i], settings.WithMapping);
                }

                workbook.SaveAs(filePath);
                workbook.Close();
            }

            return true;
        }

        public static string ParameterKey(RevitParameter parameter) => (parameter.IsType ? "T" : "I") + parameter.Kind;

        private static void WriteSheet(IWorksheet sheet, ExportSeries series, bool withMapping)
        {
            var first = withMapping ? 2 : 1;
            var header = withMapping ? 2 : 1;
            if (withMapping) sheet.Range[1, 1].Text = Marker;
            for (var c = 0; c < series.Parameters.Count; c++)
            {
                if (withMapping) sheet.Range[1, first + c].Text = ParameterKey(series.Parameters[c]);
                sheet.Range[header, first + c].Text = series.Parameters[c].HeaderName;
            }

            for (var r = 0; r < series.Elements.Count; r++)
            {
                var row = header + 1 + r;
                if (withMapping) sheet.Range[row, 1].Text = series.Elements[r].UniqueId;
                for (var c = 0; c < series.Parameters.Count; c++)
                {
                    sheet.Range[row, first + c].Text = series.Values[r][c];
                }
            }

            if (withMapping)
            {
                sheet.HideRow(1);
                sheet.HideColumn(1);
            }
        }

        /// <summary>
        /// The series' names as Excel takes them: without the characters it refuses, at most 31
        /// long, and numbered where two would be the same.
        /// </summary>
        private static IEnumerable<string> SheetNames(IEnumerable<ExportSeries> series)
        {
            var used = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var item in series)
            {
                var name = new string((item.SheetName ?? "Sheet").Where(ch => "[]:*?/\\".IndexOf(ch) < 0).ToArray());
                if (name.Length == 0) name = "Sheet";
                if (name.Length > 31) name = name.Substring(0, 31);
                var unique = name;
                for (var n = 2; !used.Add(unique); n++)
                {
                    var suffix = $" ({n})";
                    unique = (name.Length + suffix.Length > 31 ? name.Substring(0, 31 - suffix.Length) : name) + suffix;
                }

                item.SheetName = unique;
                yield return unique;
            }
        }
    }
}
