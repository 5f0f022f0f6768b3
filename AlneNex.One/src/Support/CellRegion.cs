/*
 * Represents a group of cell locations and derives its bounding rows and columns from them, so two
 * regions compare equal when their bounds match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal class CellRegion
    {
        private List<CellLocation> cells = new List<CellLocation>();

        public int FirstRow
        {
            get
            {
                // Each bound copies the list and sorts the copy, leaving Cells in its original
                // order. On an empty list, index 0 throws ArgumentOutOfRangeException.
                List<CellLocation> tempData = Cells.ToList();

                tempData.Sort((a, b) => a.Row.CompareTo(b.Row));

                return tempData[0].Row;
            }
        }
        public int FirstColumn
        {
            get
            {
                List<CellLocation> tempData = Cells.ToList();

                tempData.Sort((a, b) => a.Column.CompareTo(b.Column));

                return tempData[0].Column;
            }
        }
        public int LastRow
        {
            get
            {
                List<CellLocation> tempData = Cells.ToList();

                tempData.Sort((a, b) => a.Row.CompareTo(b.Row));

                // Last on an empty list throws InvalidOperationException, so every bound needs at
                // least one cell.
                return tempData.Last().Row;
            }
        }
        public int LastColumn
        {
            get
            {
                List<CellLocation> tempData = Cells.ToList();

                tempData.Sort((a, b) => a.Column.CompareTo(b.Column));

                return tempData.Last().Column;
            }
        }

        public List<CellLocation> Cells
        {
            get { return cells; }
            set { cells = value; }
        }

        public override bool Equals(object obj)
        {
            // Equality looks only at the four bounds, not at the cells themselves: a region with
            // cells (1,1) and (3,3) equals one holding (1,3) and (3,1).
            if (obj == null || GetType() != obj.GetType()) return false;

            var arg = (CellRegion)obj;

            if (FirstRow == arg.FirstRow)
                if (LastRow == arg.LastRow)
                    if (FirstColumn == arg.FirstColumn)
                        return LastColumn == arg.LastColumn;

            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the bounds keeps equal regions on equal hashes, but many different regions
            // collide. Rows 1 to 2 with columns 1 to 2 give 1^2^1^2 = 0, the same as rows 5 to 5
            // with columns 7 to 7.
            var hash = FirstRow ^ LastRow ^ FirstColumn ^ LastColumn;
            return hash.GetHashCode();
        }
    }
}
