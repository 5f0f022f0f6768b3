/*
 * Describes Excel table styles as plain data. A TableStyleBuilder holds an ordered list of
 * TableStyleRules. Each rule set maps table style element types to a CellStyleInfo and also
 * carries stripe sizes, header and total row counts, show flags and per-index stripe maps.
 * CellStyleInfo groups a fill, a font color, an optional bold flag and six BorderLine sides, while
 * CellRange and BorderLine are immutable value types. A builder can only be created from inside
 * TableStyleBuilder, and its static fields are shared by every builder in the process.
 */
using System.Collections.Generic;

namespace Support
{
    internal sealed class TableStyleBuilder
    {
        /// <summary>
        /// Static readonly, so only a static initializer or static constructor of TableStyleBuilder
        /// can assign it, and every instance then shares the same array reference.
        /// </summary>
        private static readonly Syncfusion.XlsIO.ExcelTableStyleElementType[] elementTypes;
        //********************************************************************************
        private static int lastStyleIndex;

        /// <summary>
        /// Readonly fixes only the reference. The constructor stores the list it is given without
        /// copying it, so later changes the caller makes to that list show up here.
        /// </summary>
        private readonly List<TableStyleRules> rules;

        //********************************************************************************
        private TableStyleBuilder(List<TableStyleRules> rules)
        {
            this.rules = rules;
        }
        //================================================================================
        internal sealed class TableStyleRules
        {
            /// <summary>
            /// Holds one CellStyleInfo per element type. A Dictionary allows one style per key, so
            /// assigning an element type again replaces its earlier style.
            /// </summary>
            private Dictionary<Syncfusion.XlsIO.ExcelTableStyleElementType, CellStyleInfo> elementStyles;
            //------------------------------------------------------------------------------
            private int firstRowStripeSize;
            private int secondRowStripeSize;
            private int firstColumnStripeSize;
            private int secondColumnStripeSize;
            private int headerRowCount;
            private int totalRowCount;
            /// <summary>
            /// The six show flags are separate from the sizes and counts above, and nothing in this
            /// class ties a count to its flag; a header row count can be nonzero while
            /// showHeaderRow is false.
            /// </summary>
            private bool showHeaderRow;
            private bool showTotalRow;
            private bool showFirstColumn;
            private bool showLastColumn;
            private bool showRowStripes;
            private bool showColumnStripes;
            /// <summary>
            /// Both stripe maps hold one int value per int key, so writing a key that already
            /// exists overwrites its earlier value.
            /// </summary>
            private Dictionary<int, int> rowStripeMap;
            private Dictionary<int, int> columnStripeMap;
        }
        //================================================================================
        internal sealed class CellStyleInfo
        {
            /// <summary>
            /// Color.Empty marks a color that was never assigned. It is not equal to any real
            /// color, black and transparent included, so IsEmpty tells an unset fill or font color
            /// from a set one.
            /// </summary>
            private System.Drawing.Color fill = System.Drawing.Color.Empty;
            private System.Drawing.Color fontColor = System.Drawing.Color.Empty;
            /// <summary>
            /// Nullable, so there are three states: null means bold was not specified, while false
            /// explicitly turns bold off.
            /// </summary>
            private bool? bold;
            /// <summary>
            /// Each of the six sides is a BorderLine value; IsSet tells whether a side actually
            /// carries a line.
            /// </summary>
            private BorderLine top;
            private BorderLine bottom;
            private BorderLine left;
            private BorderLine right;
            private BorderLine horizontal;
            private BorderLine vertical;
            //------------------------------------------------------------------------------
            internal System.Drawing.Color Fill
            {
                // Every setter here is private, so only code inside CellStyleInfo can change a
                // style; other types can only read it.
                get { return fill; }
                private set { fill = value; }
            }
            internal System.Drawing.Color FontColor
            {
                get { return fontColor; }
                private set { fontColor = value; }
            }
            internal bool? Bold
            {
                get { return bold; }
                private set { bold = value; }
            }
            internal BorderLine Top
            {
                get { return top; }
                private set { top = value; }
            }
            internal BorderLine Bottom
            {
                get { return bottom; }
                private set { bottom = value; }
            }
            internal BorderLine Left
            {
                get { return left; }
                private set { left = value; }
            }
            internal BorderLine Right
            {
                get { return right; }
                private set { right = value; }
            }
            internal BorderLine Horizontal
            {
                get { return horizontal; }
                private set { horizontal = value; }
            }
            internal BorderLine Vertical
            {
                get { return vertical; }
                private set { vertical = value; }
            }
        }
        //================================================================================
        internal readonly struct CellRange
        {
            /// <summary>
            /// No check orders the bounds, so a range built with firstRow greater than lastRow is
            /// stored exactly as given.
            /// </summary>
            private readonly int firstRow;
            private readonly int lastRow;
            private readonly int firstColumn;
            private readonly int lastColumn;
            //------------------------------------------------------------------------------
            internal CellRange(int firstRow, int lastRow, int firstColumn, int lastColumn)
            {
                this.firstRow = firstRow;
                this.lastRow = lastRow;
                this.firstColumn = firstColumn;
                this.lastColumn = lastColumn;
            }
            internal int FirstRow
            {
                get { return firstRow; }
            }
            internal int LastRow
            {
                get { return lastRow; }
            }
            internal int FirstColumn
            {
                get { return firstColumn; }
            }
            internal int LastColumn
            {
                get { return lastColumn; }
            }
        }
        //================================================================================
        internal readonly struct BorderLine
        {
            private readonly Syncfusion.XlsIO.ExcelLineStyle style;
            private readonly System.Drawing.Color color;
            //------------------------------------------------------------------------------
            internal BorderLine(Syncfusion.XlsIO.ExcelLineStyle style, System.Drawing.Color color)
            {
                this.style = style;
                this.color = color;
            }
            internal Syncfusion.XlsIO.ExcelLineStyle Style
            {
                get { return style; }
            }
            internal System.Drawing.Color Color
            {
                get { return color; }
            }
            internal bool IsSet
            {
                // Only the line style decides IsSet. A line with a color but style None counts as
                // not set, and a line with any other style counts as set even if its color is
                // Color.Empty.
                get { return style != Syncfusion.XlsIO.ExcelLineStyle.None; }
            }
        }
    }
}
