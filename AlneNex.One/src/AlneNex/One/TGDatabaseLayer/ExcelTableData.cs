/*
 * The cells read from a link's range, as the views are drawn from them. Rows and columns count
 * from 0 at the range's first cell. Sizes are paper sizes in feet: a column of w characters is
 * 7w + 5 pixels wide and a row of h points is h / 72 inch high, at 96 pixels to the inch. A merged
 * block is kept on its first cell (Region) and the cells it covers are not listed.
 */
using System.Collections.Generic;
using System.Linq;
using Support;
using Syncfusion.XlsIO;

namespace AlneNex.One.TGDatabaseLayer
{
    /// <summary>
    /// A block of cells, first and last row and column included.
    /// </summary>
    public class CellRegion
    {
        public int FirstRow { get; set; }

        public int FirstColumn { get; set; }

        public int LastRow { get; set; }

        public int LastColumn { get; set; }
    }

    /// <summary>
    /// Something that sits in one cell of the table.
    /// </summary>
    public class CellElementBase
    {
        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public string Text { get; set; }
    }

    internal class ExcelCellData : CellElementBase
    {
        public CellRegion Region { get; set; }

        public string FontName { get; set; }

        public double FontSize { get; set; }

        public bool Italic { get; set; }

        public ExcelHAlign HorizontalAlignment { get; set; }

        public CellFormat Format { get; set; } = new CellFormat();

        public int LastRow => Region?.LastRow ?? RowIndex;

        public int LastColumn => Region?.LastColumn ?? ColumnIndex;
    }

    internal class ExcelTableData
    {
        public string SheetName { get; set; }

        public string Address { get; set; }

        public double[] ColumnWidths { get; set; }

        public double[] RowHeights { get; set; }

        public List<ExcelCellData> Cells { get; } = new List<ExcelCellData>();

        public int RowCount => RowHeights.Length;

        public int ColumnCount => ColumnWidths.Length;

        public ExcelCellData Cell(int row, int column) => Cells.FirstOrDefault(c => c.RowIndex == row && c.ColumnIndex == column);

        /// <summary>
        /// Distance from the table's left edge to the column's left edge.
        /// </summary>
        public double Left(int column) => ColumnWidths.Take(column).Sum();

        /// <summary>
        /// Distance from the table's top edge down to the row's top edge.
        /// </summary>
        public double Top(int row) => RowHeights.Take(row).Sum();
    }
}
