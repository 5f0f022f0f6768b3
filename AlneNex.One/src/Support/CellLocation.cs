/*
 * Holds a cell's current column and row alongside the column and row it started at.
 */
namespace Support
{
    // lưu thông tin từng ô 1
    internal class CellLocation
    {
        /// <summary>
        /// Nothing copies the current position into the initial one. Both pairs start at zero, and
        /// each must be set for a moved cell to be traced back to where it began.
        /// </summary>
        private int column;
        private int row;
        private int initialColumn;
        private int initialRow;

        //************** hiện tại
        public int Column
        {
            get { return column; }
            set { column = value; }
        }
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
        // khởi tạo
        public int InitialColumn
        {
            get { return initialColumn; }
            set { initialColumn = value; }
        }
        public int InitialRow
        {
            get { return initialRow; }
            set { initialRow = value; }
        }
    }
}
