/*
 * Records a width for one column index, and keeps entries in one static list shared across the
 * process.
 */
using System.Collections.Generic;

namespace Support
{
    internal class ColumnWidthEntry
    {
        /// <summary>
        /// Nothing prevents two entries for the same ColumnIndex, so readers must decide which one
        /// wins.
        /// </summary>
        private static List<ColumnWidthEntry> cacheExcelColumnWidth = new List<ColumnWidthEntry>();
        private int columnIndex;
        private double width;

        internal static List<ColumnWidthEntry> CacheExcelColumnWidth
        {
            get { return cacheExcelColumnWidth; }
            set { cacheExcelColumnWidth = value; }
        }
        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }
        public double Width
        {
            get { return width; }
            set { width = value; }
        }
    }
}
