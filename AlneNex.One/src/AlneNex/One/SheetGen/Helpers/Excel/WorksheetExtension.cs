/*
 * Reads a worksheet cell as text, empty when the cell holds nothing.
 */
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen.Helpers.Excel;

public static class WorksheetExtension
{
    public static string GetCellString(this IWorksheet worksheet, int row, int column)
    {
        return worksheet.Range[row, column].Text ?? string.Empty;
    }
}
