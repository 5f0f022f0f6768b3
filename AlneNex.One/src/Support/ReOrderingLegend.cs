/*
 * The legend of the reordering tool's colours. GetWorkbook writes one row per instance to a
 * "Legend" sheet: a cell filled with the instance's colour, then the values of the columns the
 * legend dialog chose (instance properties named by the column keys). PrepareExcelInput turns the
 * used cells of that sheet into the drawing inputs the legend window draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.VisualizeFeature.Models;
using Syncfusion.XlsIO;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;
using Color = System.Windows.Media.Color;

namespace Support;

internal static class ExcelUtils
{
    internal static ExcelEngine CreateExcelEngine() => new ExcelEngine();

    internal static ExcelImportOptions ConstructImportOptions() => new ExcelImportOptions();

    internal static bool GetWorkbook(List<Instance> instances, List<KeyValuePair<string, object>> columns, ExcelEngine engine,
        bool addHeaders, double contentFontSize, double titleFontSize, out IWorkbook workbook) =>
        WriteLegend(instances, instance => instance.Color, columns, column => column.Value?.ToString() ?? column.Key, column => column.Key,
            engine, addHeaders, contentFontSize, titleFontSize, out workbook);

    /// <summary>
    /// Writes one row per item to a "Legend" sheet: a cell filled with the item's colour, then the
    /// values of the item's properties that the columns name, under a header row when asked.
    /// </summary>
    internal static bool WriteLegend<T>(IEnumerable<T> items, Func<T, Color> colorOf, List<KeyValuePair<string, object>> columns,
        Func<KeyValuePair<string, object>, string> headerOf, Func<KeyValuePair<string, object>, string> propertyOf, ExcelEngine engine,
        bool addHeaders, double contentFontSize, double titleFontSize, out IWorkbook workbook)
    {
        workbook = engine.Excel.Workbooks.Create(new[] { "Legend" });
        var sheet = workbook.Worksheets["Legend"];
        var row = 1;
        if (addHeaders)
        {
            for (var column = 0; column < columns.Count; column++)
            {
                sheet.Range[row, column + 2].Value = headerOf(columns[column]);
                sheet.Range[row, column + 2].CellStyle.Font.Size = titleFontSize;
            }

            row++;
        }

        foreach (var item in items)
        {
            var color = colorOf(item);
            sheet.Range[row, 1].CellStyle.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            for (var column = 0; column < columns.Count; column++)
            {
                var value = typeof(T).GetProperty(propertyOf(columns[column]))?.GetValue(item);
                sheet.Range[row, column + 2].Value = value?.ToString() ?? string.Empty;
                sheet.Range[row, column + 2].CellStyle.Font.Size = contentFontSize;
            }

            row++;
        }

        return true;
    }
}

internal static class ProgressViewModel
{
    internal static List<DrawingInput> PrepareExcelInput(IRange usedRange, ExcelImportOptions options, Document document)
    {
        return usedRange.Cells.Select(cell => new DrawingInput
        {
            Value = cell.Value,
            RowIndex = cell.Row,
            ColumnIndex = cell.Column,
            FillBackgroundColor = cell.CellStyle.Color,
            CellFont = new FontInfo { Size = cell.CellStyle.Font.Size > 0 ? cell.CellStyle.Font.Size : options.FontSize },
        }).ToList();
    }
}
