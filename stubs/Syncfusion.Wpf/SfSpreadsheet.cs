// Stand-in for Syncfusion's WPF SfSpreadsheet (outside library, not served): a plain control holding an XlsIO workbook and one grid size per sheet.
using System.Collections.Generic;
using System.Windows.Controls;
using Syncfusion.XlsIO;

namespace Syncfusion.UI.Xaml.Spreadsheet
{
    public class SfSpreadsheet : Control
    {
        public IWorkbook Workbook { get; private set; }

        /// <summary>The grid shown for each sheet, by sheet name.</summary>
        public Dictionary<string, SpreadsheetGrid> GridCollection { get; } = new Dictionary<string, SpreadsheetGrid>();

        public void Open(IWorkbook workbook)
        {
            Workbook = workbook;
            GridCollection.Clear();
            foreach (var sheet in workbook.Worksheets)
                GridCollection[sheet.Name] = new SpreadsheetGrid(sheet);
        }

        /// <summary>Adds a sheet of that name at the given (zero-based) position.</summary>
        public void AddSheet(string sheetName, int index)
        {
            var sheet = Workbook.Worksheets.Create(sheetName);
            sheet.Move(index);
            GridCollection[sheetName] = new SpreadsheetGrid(sheet);
        }

        public void HideSheet(string sheetName) => Workbook.Worksheets[sheetName].Visibility = WorksheetVisibility.Hidden;
    }

    /// <summary>The rows and columns a sheet's grid shows; at least the sheet's used range.</summary>
    public class SpreadsheetGrid
    {
        internal SpreadsheetGrid(IWorksheet worksheet)
        {
            Worksheet = worksheet;
            RowCount = worksheet.UsedRange.LastRow;
            ColumnCount = worksheet.UsedRange.LastColumn;
        }

        public IWorksheet Worksheet { get; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
    }
}
