/*
 * Holds a private layout type name and a counter that starts at zero.
 * BuildLegendWorkbook (written from the colour tab's legend, as the reordering tool's ExcelUtils
 * writes its own) writes one row per row of the tab to a "Legend" sheet: a cell filled with the
 * row's colour, then the values of the columns the legend dialog chose (row properties named by
 * the columns' values), with a header row of the column names when asked.
 */
using System.Collections.Generic;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using Syncfusion.XlsIO;

namespace Support
{
    internal static class LegendStyles2
    {
       
        private static readonly string LegendLayoutTypeName = "LegendHeaderStyle";
        private static int LegendNumber = 0;

        internal static void BuildLegendWorkbook(List<ElementsCollection> rows, List<KeyValuePair<string, object>> columns, ExcelEngine engine,
            bool addHeaders, double contentFontSize, double titleFontSize, out IWorkbook workbook)
        {
            workbook = engine.Excel.Workbooks.Create(new[] { "Legend" });
            var sheet = workbook.Worksheets["Legend"];
            var row = 1;
            if (addHeaders)
            {
                for (var column = 0; column < columns.Count; column++)
                {
                    sheet.Range[row, column + 2].Value = columns[column].Key;
                    sheet.Range[row, column + 2].CellStyle.Font.Size = titleFontSize;
                }

                row++;
            }

            foreach (var item in rows)
            {
                var color = item.Color;
                sheet.Range[row, 1].CellStyle.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                for (var column = 0; column < columns.Count; column++)
                {
                    var value = typeof(ElementsCollection).GetProperty(columns[column].Value?.ToString() ?? string.Empty)?.GetValue(item);
                    sheet.Range[row, column + 2].Value = value?.ToString() ?? string.Empty;
                    sheet.Range[row, column + 2].CellStyle.Font.Size = contentFontSize;
                }

                row++;
            }
        }
    }
}
