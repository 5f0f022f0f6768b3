// Revit API stand-in (host program): the cells of a table section (rows and columns of text).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class TableSectionData : APIObject
    {
        private readonly List<List<string>> rows = new List<List<string>>();
        private int columns;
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
        public double GetColumnWidth(int column) => 1.0 / 12;
        public void SetColumnWidth(int column, double width) { }
        public double GetRowHeight(int row) => 1.0 / 48;
        public void SetRowHeight(int row, double height) { }
        public void RefreshData() { }
    }
}
