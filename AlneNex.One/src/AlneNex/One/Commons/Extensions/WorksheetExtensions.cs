/*
 * Writes a row of header labels across consecutive columns of a Syncfusion worksheet, then styles
 * and locks them as one range.
 */
namespace AlneNex.One.Commons.Extensions;
using System;

// This class contains helper methods for working with Syncfusion Excel worksheets.
public static class WorksheetExtensions
{
    // This static method writes a header row into a Syncfusion Excel worksheet.
    // The method takes a worksheet, starting row and column indices, an array of strings for the headers,
    // a boolean value for whether the cells should be locked, and a string for the style name.
    // The method writes the headers and applies the named style and the lock state to the header cells.
    public static void SetHeaders(this Syncfusion.XlsIO.IWorksheet worksheet, int row, int startColumn, string[] headers, bool locked = true, string styleName = "AlneNexHeaderStyle")
    {
        if (worksheet == null)
        {
            throw new ArgumentNullException(nameof(worksheet));
        }

        // A null or empty header array writes nothing and does not throw.
        if (headers == null || headers.Length == 0)
        {
            return;
        }
        for (int i = 0; i < headers.Length; i++)
        {
            worksheet.Range[row, startColumn + i].Value = headers[i];
        }

        // Starting at column 2 with 3 headers gives end column 2 + 3 - 1 = 4, so the range covers
        // columns 2 to 4.
        int endColumn = startColumn + headers.Length - 1;

        Syncfusion.XlsIO.IRange headerRange = worksheet.Range[row, startColumn, row, endColumn];
        headerRange.CellStyleName = styleName;
        // Locked is set after the named style is assigned, so the argument decides the lock state.
        // It only has an effect once the sheet is protected.
        headerRange.CellStyle.Locked = locked;
    }
}
