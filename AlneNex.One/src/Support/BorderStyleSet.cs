/*
 * Holds border styles for the four sides of a cell, each in two forms: a BorderLinestyles value
 * and an ExcelLineStyleInfo kept as the original. All eight properties are independent read-write
 * pairs with no validation.
 */
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.StyleMapping;

namespace Support
{
    internal class BorderStyleSet
    {
        /// <summary>
        /// Sides are declared in the order top, right, bottom, left, and the Original fields below
        /// follow the same order.
        /// </summary>
        private BorderLinestyles top;
        private BorderLinestyles right;
        private BorderLinestyles bottom;
        private BorderLinestyles left;
        /// <summary>
        /// The Original values are separate fields, so setting Top does not update OriginalTop, nor
        /// the reverse; callers that need both in step must set both.
        /// </summary>
        private ExcelLineStyleInfo originalTop;
        private ExcelLineStyleInfo originalRight;
        private ExcelLineStyleInfo originalBottom;
        private ExcelLineStyleInfo originalLeft;

        public BorderLinestyles Top
        {
            get { return top; }
            set { top = value; }
        }
        public BorderLinestyles Right
        {
            get { return right; }
            set { right = value; }
        }
        public BorderLinestyles Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }
        public BorderLinestyles Left
        {
            get { return left; }
            set { left = value; }
        }
        public ExcelLineStyleInfo OriginalTop
        {
            get { return originalTop; }
            set { originalTop = value; }
        }
        public ExcelLineStyleInfo OriginalRight
        {
            get { return originalRight; }
            set { originalRight = value; }
        }
        public ExcelLineStyleInfo OriginalBottom
        {
            get { return originalBottom; }
            set { originalBottom = value; }
        }
        public ExcelLineStyleInfo OriginalLeft
        {
            get { return originalLeft; }
            set { originalLeft = value; }
        }
    }
}
