/*
 * Rectangular block of cells given by start and end row and start and end column; it is used for
 * Worksheet merges and auto-filter areas and for ExcelNamedRange.
 */
namespace AlneNex.One.Commons.Models
{
    public class MergeRange
    {
        private int _startRow;
        private int _endRow;
        private int _startColumn;
        private int _endColumn;

        /// <summary>
        /// Arguments run rows first, then columns; nothing checks that a start index is not past
        /// its end.
        /// </summary>
        public MergeRange(int startRow, int endRow, int startColumn, int endColumn)
        {
            this._startRow = startRow;
            this._endRow = endRow;
            this._startColumn = startColumn;
            this._endColumn = endColumn;
        }

        public int StartRow { get => _startRow; set => _startRow = value; }
        public int EndRow { get => _endRow; set => _endRow = value; }
        public int StartColumn { get => _startColumn; set => _startColumn = value; }
        public int EndColumn { get => _endColumn; set => _endColumn = value; }
    }
}
