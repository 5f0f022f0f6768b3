/*
 * Model of one worksheet: its name, cells, merged ranges, row and column settings, auto-fit and
 * auto-filter options, visibility and a link back to its workbook.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Models
{
    public class Worksheet
    {
        private string _name;
        private bool _autofitRows;
        private bool _autofitColumns;
        private bool _autoFilter;
        private List<Range> _cells;
        private List<MergeRange> _mergeCells;
        private List<ExcelRow> _rows;
        private List<ExcelColumn> _columns;
        private MergeRange _autoFilterRange;
        private Workbook _excelWorkbook;
        private bool _hidden;
        private bool _activeCell;

        /// <summary>
        /// Only the name is taken here. The cell, merge, row and column lists start empty, and
        /// AutoFilterRange and ExcelWorkbook stay null until set, so code that reads them must
        /// allow for null.
        /// </summary>
        public Worksheet(string name)
        {
            this._name = name;
            this._cells = new List<Range>();
            this._mergeCells = new List<MergeRange>();
            this._rows = new List<ExcelRow>();
            this._columns = new List<ExcelColumn>();
        }

        public string Name { get => _name; set => _name = value; }
        public bool AutofitRows { get => _autofitRows; set => _autofitRows = value; }
        public bool AutofitColumns { get => _autofitColumns; set => _autofitColumns = value; }
        /// <summary>
        /// AutoFilter is a separate flag from AutoFilterRange; setting one does not set the other.
        /// </summary>
        public bool AutoFilter { get => _autoFilter; set => _autoFilter = value; }
        public List<Range> Cells { get => _cells; set => _cells = value; }
        public List<MergeRange> MergeCells { get => _mergeCells; set => _mergeCells = value; }
        public List<ExcelRow> Rows { get => _rows; set => _rows = value; }
        public List<ExcelColumn> Columns { get => _columns; set => _columns = value; }
        public MergeRange AutoFilterRange { get => _autoFilterRange; set => _autoFilterRange = value; }
        /// <summary>
        /// Nothing here adds the sheet to that workbook's Worksheets list; the two links are set
        /// separately.
        /// </summary>
        public Workbook ExcelWorkbook { get => _excelWorkbook; set => _excelWorkbook = value; }
        public bool Hidden { get => _hidden; set => _hidden = value; }
        public bool ActiveCell { get => _activeCell; set => _activeCell = value; }
    }
}
