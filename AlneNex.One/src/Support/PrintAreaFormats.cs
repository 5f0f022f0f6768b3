/*
 * Holds immutable building blocks and mutable holders for formatting taken from spreadsheet print
 * areas. PrintAreaKey identifies a file's sheet region by value, so it can key dictionaries.
 * OptionalColor and BorderSide each carry their own "not set" state. Those values fill
 * TableElementFormat, and TableStyleFormats maps each table-style element to one such format.
 * CellFormat instead stores plain System.Drawing colours, with Color.Empty meaning unset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using AlneNex.One.Commons;
using AlneNex.One.TGDatabaseLayer;
using Syncfusion.XlsIO;

namespace Support
{
    /// <summary>
    /// Immutable key that compares all five parts by value, so two keys built from the same strings
    /// find the same dictionary entry.
    /// </summary>
    internal readonly struct PrintAreaKey : IEquatable<PrintAreaKey>
    {
        private readonly string filePath;
        private readonly string sheet;
        private readonly string region;
        private readonly RangeTypes rangeType;
        private readonly string printRange;

        public PrintAreaKey(string filePath, string sheet, string region, RangeTypes rangeType, string printRange)
        {
            // Null arguments become empty strings, so a key built with null equals one built with
            // "". A default(PrintAreaKey) skips this constructor and keeps null fields, which is
            // why GetHashCode checks for null.
            this.filePath = filePath ?? string.Empty;
            this.sheet = sheet ?? string.Empty;
            this.region = region ?? string.Empty;
            this.rangeType = rangeType;
            this.printRange = printRange ?? string.Empty;
        }

        public string FilePath => filePath;

        public string Sheet => sheet;

        public string Region => region;

        public RangeTypes RangeType => rangeType;

        public string PrintRange => printRange;

        public bool Equals(PrintAreaKey other)
        {
            // Ordinal comparison is case-sensitive, so "Sheet1" and "sheet1" give different keys.
            return string.Equals(filePath, other.filePath, StringComparison.Ordinal) &&
                   string.Equals(sheet, other.sheet, StringComparison.Ordinal) &&
                   string.Equals(region, other.region, StringComparison.Ordinal) &&
                   rangeType == other.rangeType &&
                   string.Equals(printRange, other.printRange, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is PrintAreaKey other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The file path is not hashed, so keys that differ only by file share a hash code.
                // Equals still tells them apart, and equal keys always hash alike.
                var hash = (17 * 31 + (Sheet == null ? 0 : Sheet.GetHashCode())) * 31 +
                       (Region == null ? 0 : Region.GetHashCode());
                return ((hash * 31 + RangeType.GetHashCode()) * 31) +
                       (PrintRange == null ? 0 : PrintRange.GetHashCode());
            }
        }
    }

    internal readonly struct OptionalColor
    {
        private static int reserved;
        private readonly int index;
        private readonly double tint;

        private OptionalColor(int index, double tint)
        {
            this.index = index;
            this.tint = tint;
        }

        /// <summary>
        /// Index -1 is the marker for "no colour given".
        /// </summary>
        internal static OptionalColor Unset => new OptionalColor(-1, 0d);

        /// <summary>
        /// Any index other than -1 counts as set, including 0.
        /// </summary>
        internal bool IsSet => index != -1;
    }

    internal readonly struct BorderSide
    {
        private readonly ExcelLineStyle style;
        private readonly OptionalColor color;

        internal BorderSide(ExcelLineStyle style, OptionalColor color)
        {
            this.style = style;
            this.color = color;
        }

        internal ExcelLineStyle Style => style;

        internal OptionalColor Color => color;

        /// <summary>
        /// Only the line style decides this; a colour on a side with style None does not count.
        /// </summary>
        internal bool HasStyle => style != ExcelLineStyle.None;

        /// <summary>
        /// No line and an unset colour. Every side of a new TableElementFormat starts with this
        /// value.
        /// </summary>
        internal static BorderSide None => new BorderSide(ExcelLineStyle.None, OptionalColor.Unset);
    }

    internal sealed class TableElementFormat
    {
        /// <summary>
        /// Every member starts unset, so a new format specifies nothing until a caller assigns
        /// values.
        /// </summary>
        private OptionalColor fill = OptionalColor.Unset;
        private OptionalColor fontColor = OptionalColor.Unset;
        /// <summary>
        /// Null means not specified, which is different from false (explicitly not bold).
        /// </summary>
        private bool? bold;
        private BorderSide top = BorderSide.None;
        private BorderSide bottom = BorderSide.None;
        private BorderSide left = BorderSide.None;
        private BorderSide right = BorderSide.None;
        private BorderSide horizontal = BorderSide.None;
        private BorderSide vertical = BorderSide.None;

        internal OptionalColor Fill { get => fill; set => fill = value; }

        internal OptionalColor FontColor { get => fontColor; set => fontColor = value; }

        internal bool? Bold { get => bold; set => bold = value; }

        internal BorderSide Top { get => top; set => top = value; }

        internal BorderSide Bottom { get => bottom; set => bottom = value; }

        internal BorderSide Left { get => left; set => left = value; }

        internal BorderSide Right { get => right; set => right = value; }

        internal BorderSide Horizontal { get => horizontal; set => horizontal = value; }

        internal BorderSide Vertical { get => vertical; set => vertical = value; }
    }

    internal sealed class TableStyleFormats
    {
        /// <summary>
        /// Holds at most one format per element type. The live dictionary is exposed, so callers
        /// add entries directly: the indexer replaces an existing entry, while Add throws on a
        /// duplicate key.
        /// </summary>
        private readonly Dictionary<ExcelTableStyleElementType, TableElementFormat> bands = new Dictionary<ExcelTableStyleElementType, TableElementFormat>();

        internal Dictionary<ExcelTableStyleElementType, TableElementFormat> Bands => bands;
    }

    internal sealed class CellFormat
    {
        /// <summary>
        /// Color.Empty means unset. IsEmpty is true only for that exact value, so a colour set with
        /// zero alpha still counts as set.
        /// </summary>
        private System.Drawing.Color fill = System.Drawing.Color.Empty;
        private System.Drawing.Color fontColor = System.Drawing.Color.Empty;
        private bool? bold;
        private ExcelLineStyle topStyle;
        private ExcelLineStyle bottomStyle;
        private ExcelLineStyle leftStyle;
        private ExcelLineStyle rightStyle;
        private System.Drawing.Color topColor = System.Drawing.Color.Empty;
        private System.Drawing.Color bottomColor = System.Drawing.Color.Empty;
        private System.Drawing.Color leftColor = System.Drawing.Color.Empty;
        private System.Drawing.Color rightColor = System.Drawing.Color.Empty;

        internal System.Drawing.Color Fill { get => fill; set => fill = value; }

        internal System.Drawing.Color FontColor { get => fontColor; set => fontColor = value; }

        internal bool? Bold { get => bold; set => bold = value; }

        internal ExcelLineStyle TopStyle { get => topStyle; set => topStyle = value; }

        internal ExcelLineStyle BottomStyle { get => bottomStyle; set => bottomStyle = value; }

        internal ExcelLineStyle LeftStyle { get => leftStyle; set => leftStyle = value; }

        internal ExcelLineStyle RightStyle { get => rightStyle; set => rightStyle = value; }

        internal System.Drawing.Color TopColor { get => topColor; set => topColor = value; }

        internal System.Drawing.Color BottomColor { get => bottomColor; set => bottomColor = value; }

        internal System.Drawing.Color LeftColor { get => leftColor; set => leftColor = value; }

        internal System.Drawing.Color RightColor { get => rightColor; set => rightColor = value; }

        /// <summary>
        /// False when any fill, font colour, bold flag or one of the four border styles is set.
        /// Border colours alone do not count: a red TopColor with TopStyle None and nothing else
        /// set yields true.
        /// </summary>
        internal bool IsEmpty => !(!Fill.IsEmpty ||
                   !FontColor.IsEmpty ||
                   Bold.HasValue ||
                   TopStyle != ExcelLineStyle.None ||
                   BottomStyle != ExcelLineStyle.None ||
                   LeftStyle != ExcelLineStyle.None ||
                   RightStyle != ExcelLineStyle.None);
    }
}
