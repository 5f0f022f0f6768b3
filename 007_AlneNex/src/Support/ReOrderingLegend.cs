/*
 * The legend of the reordering tool's colours. GetWorkbook writes one row per instance to a
 * "Legend" sheet: a cell filled with the instance's colour, then the values of the columns the
 * legend dialog chose (instance properties named by the column keys). PrepareExcelInput turns the
 * used cells of that sheet into the drawing inputs the legend window draws.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.VisualizeFeature.Models;
using Syncfusion.XlsIO;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;

namespace Support;

internal static class ExcelUtils
{
    internal static ExcelEngine CreateExcelEngine() => new ExcelEngine();

    internal static ExcelImportOptions ConstructImportOptions() => new ExcelImportOptions();

    internal static bool GetWorkbook(List<Instance> instances, List<KeyValuePair<string, object>> columns, ExcelEngine engine,
        bool addHeaders, double contentFontSize, double titleFontSize, out IWorkbook workbook)
    {
        workbook = engine.Excel.Workbooks.Create(new[] { "Legend" });
        var sheet = workbook.Worksheets["Legend"];
        var row = 1;
        if (addHeaders)
        {
            for (var column = 0; column < columns.Count; column++)
            {
                sheet.Range[row, column + 2].Value = columns[column].Value?.ToString() ?? columns[column].Key;
                sheet.Range[row, column + 2].CellStyle.Font.Size = titleFontSize;
            }

            row++;
        }

        foreach (var instance in instances)
        {
            var color = instance.Color;
            sheet.Range[row, 1].CellStyle.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            for (var column = 0; column < columns.Count; column++)
            {
                var value = typeof(Instance).GetProperty(columns[column].Key)?.GetValue(instance);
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
