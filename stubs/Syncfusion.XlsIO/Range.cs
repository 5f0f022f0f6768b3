// Replacement for Syncfusion.XlsIO (outside library, not served): a block of cells over ClosedXML; row and column numbers are one-based and absolute.
using System;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IRange
    {
        IRange this[int row, int column] { get; }
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }
        IRange this[string address] { get; }
        IWorksheet Worksheet { get; }
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        int LastColumn { get; }
        string Address { get; }
        string AddressLocal { get; }
        IRange[] Rows { get; }
        IRange[] Columns { get; }
        IRange[] Cells { get; }
        string Text { get; set; }
        string Value { get; set; }
        object Value2 { get; set; }
        double Number { get; set; }
        bool Boolean { get; set; }
        DateTime DateTime { get; set; }
        string Formula { get; set; }
        bool HasFormula { get; }
        string DisplayText { get; }
        bool IsBlank { get; }
        IStyle CellStyle { get; }
        string CellStyleName { get; set; }
        string NumberFormat { get; set; }
        bool IsMerged { get; }
        IRange MergeArea { get; }
        double ColumnWidth { get; set; }
        double RowHeight { get; set; }
        void Merge();
        void UnMerge();
        void AutofitRows();
        void AutofitColumns();
        void FreezePanes();
        void Clear();
    }

    internal sealed class Range : IRange
    {
        internal readonly Worksheet Sheet;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        internal static Range Of(Worksheet sheet, IXLRange range) =>
            new Range(sheet, range.RangeAddress.FirstAddress.RowNumber, range.RangeAddress.FirstAddress.ColumnNumber,
                range.RangeAddress.LastAddress.RowNumber, range.RangeAddress.LastAddress.ColumnNumber);

        internal IXLRange X => Sheet.X.Range(Row, Column, LastRow, LastColumn);
        private IXLCell Cell => Sheet.X.Cell(Row, Column);

        public IRange this[int row, int column] => new Range(Sheet, row, column, row, column);
        public IRange this[int row, int column, int lastRow, int lastColumn] => new Range(Sheet, row, column, lastRow, lastColumn);
        public IRange this[string address] => Of(Sheet, Sheet.X.Range(address));

        public IWorksheet Worksheet => Sheet;
        public int Row { get; }
        public int Column { get; }
        public int LastRow { get; }
        public int LastColumn { get; }
        public string Address => Row == LastRow && Column == LastColumn
            ? Sheet.Name + "!" + Cell.Address.ToStringFixed()
            : X.RangeAddress.ToStringFixed(XLReferenceStyle.A1, true);
        public string AddressLocal => Row == LastRow && Column == LastColumn ? Cell.Address.ToString() : X.RangeAddress.ToString();

        public IRange[] Rows => Enumerable.Range(Row, LastRow - Row + 1).Select(r => (IRange)new Range(Sheet, r, Column, r, LastColumn)).ToArray();
        public IRange[] Columns => Enumerable.Range(Column, LastColumn - Column + 1).Select(c => (IRange)new Range(Sheet, Row, c, LastRow, c)).ToArray();
        public IRange[] Cells => Rows.SelectMany(r => r.Columns).ToArray();

        // Text is stored as text, as typed.
        public string Text
        {
            get => Cell.GetFormattedString();
            set => X.Value = value;
        }

        // A value string is read as Excel reads a typed entry: a formula, a number, a truth value or text.
        public string Value
        {
            get => Cell.HasFormula ? "=" + Cell.FormulaA1 : Cell.Value.ToString(CultureInfo.CurrentCulture);
            set
            {
                if (value != null && value.StartsWith("=") && value.Length > 1) X.FormulaA1 = value.Substring(1);
                else if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var number)) X.Value = number;
                else if (bool.TryParse(value, out var flag)) X.Value = flag;
                else X.Value = value ?? string.Empty;
            }
        }

        public object Value2
        {
            get
            {
                var value = Cell.Value;
                if (value.IsBlank) return null;
                if (value.IsNumber) return value.GetNumber();
                if (value.IsBoolean) return value.GetBoolean();
                if (value.IsDateTime) return value.GetDateTime();
                return value.ToString(CultureInfo.CurrentCulture);
            }
            set => X.Value = XLCellValue.FromObject(value, CultureInfo.CurrentCulture);
        }

        public double Number
        {
            get => Cell.Value.IsNumber ? Cell.Value.GetNumber() : double.NaN;
            set => X.Value = value;
        }

        public bool Boolean
        {
            get => Cell.Value.IsBoolean && Cell.Value.GetBoolean();
            set => X.Value = value;
        }

        public DateTime DateTime
        {
            get => Cell.Value.IsDateTime ? Cell.Value.GetDateTime() : DateTime.MinValue;
            set => X.Value = value;
        }

        public string Formula
        {
            get => Cell.HasFormula ? "=" + Cell.FormulaA1 : null;
            set => X.FormulaA1 = value?.TrimStart('=');
        }

        public bool HasFormula => Cell.HasFormula;
        public string DisplayText => Cell.GetFormattedString();
        public bool IsBlank => Cell.Value.IsBlank && !Cell.HasFormula;

        public IStyle CellStyle => new RangeStyle(X);

        public string CellStyleName
        {
            get => Sheet.GetStyleName(Row, Column);
            set => Sheet.Book.SetCellStyleName(this, value);
        }

        public string NumberFormat
        {
            get => Cell.Style.NumberFormat.Format;
            set => X.Style.NumberFormat.Format = value;
        }

        public bool IsMerged => Cell.IsMerged();
        public IRange MergeArea => Cell.IsMerged() ? Of(Sheet, Cell.MergedRange()) : null;

        // Widths are in characters and heights in points, as in Excel.
        public double ColumnWidth
        {
            get => Sheet.X.Column(Column).Width;
            set => Sheet.X.Columns(Column, LastColumn).Width = value;
        }

        public double RowHeight
        {
            get => Sheet.X.Row(Row).Height;
            set => Sheet.X.Rows(Row, LastRow).Height = value;
        }

        public void Merge() => X.Merge();
        public void UnMerge() => X.Unmerge();
        public void AutofitRows() => Sheet.X.Rows(Row, LastRow).AdjustToContents();
        public void AutofitColumns() => Sheet.X.Columns(Column, LastColumn).AdjustToContents();

        // Freezes the rows above and the columns left of the range's first cell.
        public void FreezePanes() => Sheet.X.SheetView.Freeze(Row - 1, Column - 1);

        public void Clear() => X.Clear();
    }
}
