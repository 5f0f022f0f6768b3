// Replacement for Syncfusion.XlsIO (outside library, not served): a worksheet over a ClosedXML sheet, with hyperlinks and the autofilter.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IWorksheet
    {
        string Name { get; set; }
        int Index { get; }
        IWorkbook Workbook { get; }
        /// <summary>The sheet's cells: index it with absolute row and column numbers (one-based).</summary>
        IRange Range { get; }
        IRange UsedRange { get; }
        IRange[] Rows { get; }
        IRange[] Columns { get; }
        IRange[] Cells { get; }
        bool UsedRangeIncludesFormatting { get; set; }
        WorksheetVisibility Visibility { get; set; }
        IHyperLinks HyperLinks { get; }
        IAutoFilters AutoFilters { get; }
        int GetRowHeightInPixels(int row);
        void SetRowHeightInPixels(int row, double pixels);
        void SetRowHeight(int row, double points);
        void SetColumnWidth(int column, double width);
        void AutofitRow(int row);
        void AutofitColumn(int column);
        void Activate();
        void Move(int index);
        bool IsRowEmpty(int row);
        void HideRow(int rowIndex);
        void HideColumn(int columnIndex);
    }

    public interface IHyperLinks
    {
        int Count { get; }
        IHyperLink Add(IRange range);
    }

    public interface IHyperLink
    {
        HyperLinkType Type { get; set; }
        string Address { get; set; }
        string TextToDisplay { get; set; }
    }

    public interface IAutoFilters
    {
        IRange FilterRange { get; set; }
    }

    internal sealed class Worksheet : IWorksheet, IHyperLinks, IAutoFilters
    {
        private readonly Dictionary<(int Row, int Column), string> styleNames = new Dictionary<(int, int), string>();
        internal readonly Workbook Book;
        internal readonly IXLWorksheet X;

        internal Worksheet(Workbook book, IXLWorksheet sheet)
        {
            Book = book;
            X = sheet;
        }

        internal void SetStyleName(Range range, string name)
        {
            for (var row = range.Row; row <= range.LastRow; row++)
                for (var column = range.Column; column <= range.LastColumn; column++)
                    styleNames[(row, column)] = name;
        }

        internal string GetStyleName(int row, int column) =>
            styleNames.TryGetValue((row, column), out var name) && name != null ? name : "Normal";

        public string Name { get => X.Name; set => X.Name = value; }
        public int Index => X.Position - 1;
        public IWorkbook Workbook => Book;
        public IRange Range => UsedRange;
        public bool UsedRangeIncludesFormatting { get; set; } = true;

        // The block from the first to the last used cell; an empty sheet gives A1.
        public IRange UsedRange
        {
            get
            {
                var used = X.RangeUsed(UsedRangeIncludesFormatting ? XLCellsUsedOptions.All : XLCellsUsedOptions.Contents);
                return used == null ? new Range(this, 1, 1, 1, 1) : XlsIO.Range.Of(this, used);
            }
        }

        public IRange[] Rows => UsedRange.Rows;
        public IRange[] Columns => UsedRange.Columns;
        public IRange[] Cells => UsedRange.Cells;

        public WorksheetVisibility Visibility
        {
            get => X.Visibility == XLWorksheetVisibility.Visible ? WorksheetVisibility.Visible
                : X.Visibility == XLWorksheetVisibility.Hidden ? WorksheetVisibility.Hidden : WorksheetVisibility.StrongHidden;
            set => X.Visibility = value == WorksheetVisibility.Visible ? XLWorksheetVisibility.Visible
                : value == WorksheetVisibility.Hidden ? XLWorksheetVisibility.Hidden : XLWorksheetVisibility.VeryHidden;
        }

        // Row heights are kept in points; a pixel is 3/4 of a point at 96 dpi.
        public int GetRowHeightInPixels(int row) => (int)Math.Round(X.Row(row).Height * 96 / 72);
        public void SetRowHeightInPixels(int row, double pixels) => X.Row(row).Height = pixels * 72 / 96;
        public void SetRowHeight(int row, double points) => X.Row(row).Height = points;
        public void SetColumnWidth(int column, double width) => X.Column(column).Width = width;
        public void AutofitRow(int row) => X.Row(row).AdjustToContents();
        public void AutofitColumn(int column) => X.Column(column).AdjustToContents();
        public void Activate() => Book.ActiveSheetIndex = Index;
        public void Move(int index) => X.Position = index + 1;
        public bool IsRowEmpty(int row) => X.Row(row).IsEmpty(XLCellsUsedOptions.Contents);
        public void HideRow(int rowIndex) => X.Row(rowIndex).Hide();
        public void HideColumn(int columnIndex) => X.Column(columnIndex).Hide();

        public IHyperLinks HyperLinks => this;
        int IHyperLinks.Count => X.Hyperlinks.Count();
        IHyperLink IHyperLinks.Add(IRange range) => new HyperLink(X.Cell(range.Row, range.Column));

        public IAutoFilters AutoFilters => this;

        IRange IAutoFilters.FilterRange
        {
            get => X.AutoFilter.IsEnabled ? XlsIO.Range.Of(this, X.AutoFilter.Range) : null;
            set => ((Range)value).X.SetAutoFilter();
        }
    }

    /// <summary>A link on one cell: a web or file address, or a place in the workbook.</summary>
    internal sealed class HyperLink : IHyperLink
    {
        private readonly IXLCell cell;
        private string address;

        internal HyperLink(IXLCell cell) => this.cell = cell;

        public HyperLinkType Type { get; set; } = HyperLinkType.Url;

        public string Address
        {
            get => address;
            set
            {
                address = value;
                cell.SetHyperlink(Type == HyperLinkType.Workbook
                    ? new XLHyperlink(value)
                    : new XLHyperlink(new Uri(value, UriKind.RelativeOrAbsolute)));
                if (cell.IsEmpty()) cell.Value = value;
            }
        }

        public string TextToDisplay
        {
            get => cell.GetString();
            set => cell.Value = value;
        }
    }
}
