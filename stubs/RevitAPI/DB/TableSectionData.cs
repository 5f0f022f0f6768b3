// Revit API stand-in (host program): the cells of a table section (rows and columns of text, with their styles, merged blocks and sizes).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class TableSectionData : APIObject
    {
        private readonly List<List<string>> rows = new List<List<string>>();
        private int columns;
        private readonly Dictionary<(int, int), TableCellStyle> styles = new Dictionary<(int, int), TableCellStyle>();
        private readonly List<TableMergedCell> merged = new List<TableMergedCell>();
        private readonly Dictionary<int, double> widths = new Dictionary<int, double>();
        private readonly Dictionary<int, double> heights = new Dictionary<int, double>();
        public int NumberOfRows => rows.Count;
        public int NumberOfColumns => columns;
        public int FirstRowNumber => 0;
        public int FirstColumnNumber => 0;
        public int LastRowNumber => rows.Count - 1;
        public int LastColumnNumber => columns - 1;
        public bool HideSection { get; set; }

        public string GetCellText(int row, int column) => row < rows.Count && column < rows[row].Count ? rows[row][column] : string.Empty;
        public void SetCellText(int row, int column, string text)
        {
            while (rows.Count <= row) InsertRow(rows.Count);
            while (columns <= column) InsertColumn(columns);
            rows[row][column] = text ?? string.Empty;
        }
        public void InsertRow(int index)
        {
            var row = new List<string>();
            for (int i = 0; i < columns; i++) row.Add(string.Empty);
            rows.Insert(index, row);
        }
        public void InsertColumn(int index)
        {
            columns++;
            foreach (var row in rows) row.Insert(index, string.Empty);
        }
        public void RemoveRow(int index) => rows.RemoveAt(index);
        public void RemoveColumn(int index) { columns--; foreach (var row in rows) row.RemoveAt(index); }
        public bool CanInsertRow(int index) => true;
        public bool CanRemoveRow(int index) => index < rows.Count;
        public double GetColumnWidth(int column) => widths.TryGetValue(column, out var w) ? w : 1.0 / 12;
        public void SetColumnWidth(int column, double width) => widths[column] = width;
        public double GetRowHeight(int row) => heights.TryGetValue(row, out var h) ? h : 1.0 / 48;
        public void SetRowHeight(int row, double height) => heights[row] = height;

        /// <summary>A copy of the cell's style (a new style for a cell never styled).</summary>
        public TableCellStyle GetTableCellStyle(int row, int column) => styles.TryGetValue((row, column), out var style) ? style.Copy() : new TableCellStyle();
        public void SetCellStyle(int row, int column, TableCellStyle style) => styles[(row, column)] = style.Copy();

        public void MergeCells(TableMergedCell mergedCell)
        {
            merged.RemoveAll(m => m.Top <= mergedCell.Bottom && mergedCell.Top <= m.Bottom && m.Left <= mergedCell.Right && mergedCell.Left <= m.Right);
            merged.Add(mergedCell);
        }

        /// <summary>The merged block holding the cell, or the cell alone.</summary>
        public TableMergedCell GetMergedCell(int row, int column) =>
            merged.FirstOrDefault(m => m.Top <= row && row <= m.Bottom && m.Left <= column && column <= m.Right) ?? new TableMergedCell(row, column, row, column);
        public void RefreshData() { }
    }
}
