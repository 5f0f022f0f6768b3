/*
 * Holds a private layout type name and a counter that starts at zero.
 * BuildLegendWorkbook (written from the colour tab's legend) writes the tab's rows through the
 * reordering tool's ExcelUtils.WriteLegend: each row's colour, then the row properties named by
 * the chosen columns' values, under a header row of the column names when asked.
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
            => ExcelUtils.WriteLegend(rows, item => item.Color, columns, column => column.Key, column => column.Value?.ToString() ?? string.Empty,
                engine, addHeaders, contentFontSize, titleFontSize, out workbook);
    }
}
