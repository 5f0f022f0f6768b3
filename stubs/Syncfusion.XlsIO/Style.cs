// Replacement for Syncfusion.XlsIO (outside library, not served): cell styles; a cell's style reads and writes ClosedXML's formatting, a named style records its settings and applies them to the cells that carry its name.
using System;
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IStyle
    {
        string Name { get; }
        Color Color { get; set; }
        bool Locked { get; set; }
        bool WrapText { get; set; }
        ExcelHAlign HorizontalAlignment { get; set; }
        ExcelVAlign VerticalAlignment { get; set; }
        string NumberFormat { get; set; }
        IFont Font { get; }
        IBorders Borders { get; }
        void BeginUpdate();
        void EndUpdate();
    }

    public interface IFont
    {
        bool Bold { get; set; }
        bool Italic { get; set; }
        double Size { get; set; }
        string FontName { get; set; }
        Color RGBColor { get; set; }
        ExcelKnownColors Color { get; set; }
    }

    public interface IBorders
    {
        IBorder this[ExcelBordersIndex index] { get; }
    }

    public interface IBorder
    {
        ExcelLineStyle LineStyle { get; set; }
        Color ColorRGB { get; set; }
    }

    /// <summary>The formatting of a block of cells, read from its first cell and written to all of them.</summary>
    internal sealed class RangeStyle : IStyle, IFont, IBorders
    {
        private static readonly XLAlignmentHorizontalValues[] HAligns =
        {
            XLAlignmentHorizontalValues.General, XLAlignmentHorizontalValues.Left, XLAlignmentHorizontalValues.Center,
            XLAlignmentHorizontalValues.Right, XLAlignmentHorizontalValues.Fill, XLAlignmentHorizontalValues.Justify,
            XLAlignmentHorizontalValues.CenterContinuous, XLAlignmentHorizontalValues.Distributed
        };

        private static readonly XLAlignmentVerticalValues[] VAligns =
        {
            XLAlignmentVerticalValues.Top, XLAlignmentVerticalValues.Center, XLAlignmentVerticalValues.Bottom,
            XLAlignmentVerticalValues.Justify, XLAlignmentVerticalValues.Distributed
        };

        private readonly IXLRange range;

        internal RangeStyle(IXLRange range) => this.range = range;

        internal string Key => range.Worksheet.Name + "!" + range.RangeAddress;
        internal IXLRange Range => range;
        private IXLStyle First => range.FirstCell().Style;
        private IXLStyle All => range.Style;

        internal static Color ToColor(XLColor color) =>
            color.ColorType == XLColorType.Theme ? Color.Empty : color.Color;

        public string Name => null;

        // An unfilled cell shows white.
        public Color Color
        {
            get => First.Fill.PatternType == XLFillPatternValues.None ? Color.White : ToColor(First.Fill.BackgroundColor);
            set => All.Fill.SetPatternType(XLFillPatternValues.Solid).Fill.SetBackgroundColor(XLColor.FromColor(value));
        }

        public bool Locked { get => First.Protection.Locked; set => All.Protection.Locked = value; }
        public bool WrapText { get => First.Alignment.WrapText; set => All.Alignment.WrapText = value; }

        public ExcelHAlign HorizontalAlignment
        {
            get => (ExcelHAlign)Array.IndexOf(HAligns, First.Alignment.Horizontal);
            set => All.Alignment.Horizontal = HAligns[(int)value];
        }

        public ExcelVAlign VerticalAlignment
        {
            get => (ExcelVAlign)Array.IndexOf(VAligns, First.Alignment.Vertical);
            set => All.Alignment.Vertical = VAligns[(int)value];
        }

        public string NumberFormat { get => First.NumberFormat.Format; set => All.NumberFormat.Format = value; }
        public IFont Font => this;
        public IBorders Borders => this;
        public void BeginUpdate() { }
        public void EndUpdate() { }

        bool IFont.Bold { get => First.Font.Bold; set => All.Font.Bold = value; }
        bool IFont.Italic { get => First.Font.Italic; set => All.Font.Italic = value; }
        double IFont.Size { get => First.Font.FontSize; set => All.Font.FontSize = value; }
        string IFont.FontName { get => First.Font.FontName; set => All.Font.FontName = value; }
        Color IFont.RGBColor { get => ToColor(First.Font.FontColor); set => All.Font.FontColor = XLColor.FromColor(value); }

        ExcelKnownColors IFont.Color
        {
            get => Enum.TryParse(((IFont)this).RGBColor.Name, out ExcelKnownColors known) ? known : ExcelKnownColors.Black;
            set => ((IFont)this).RGBColor = Color.FromName(value.ToString());
        }

        IBorder IBorders.this[ExcelBordersIndex index] => new RangeBorder(range, index);
    }

    /// <summary>One edge of a block of cells.</summary>
    internal sealed class RangeBorder : IBorder
    {
        private readonly IXLRange range;
        private readonly ExcelBordersIndex index;

        internal RangeBorder(IXLRange range, ExcelBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        private static XLBorderStyleValues ToXl(ExcelLineStyle style) => style switch
        {
            ExcelLineStyle.Medium_dashed => XLBorderStyleValues.MediumDashed,
            ExcelLineStyle.Dash_dot => XLBorderStyleValues.DashDot,
            ExcelLineStyle.Medium_dash_dot => XLBorderStyleValues.MediumDashDot,
            ExcelLineStyle.Dash_dot_dot => XLBorderStyleValues.DashDotDot,
            ExcelLineStyle.Medium_dash_dot_dot => XLBorderStyleValues.MediumDashDotDot,
            ExcelLineStyle.Slanted_dash_dot => XLBorderStyleValues.SlantDashDot,
            _ => Enum.Parse<XLBorderStyleValues>(style.ToString())
        };

        private static ExcelLineStyle FromXl(XLBorderStyleValues style)
        {
            foreach (ExcelLineStyle candidate in Enum.GetValues(typeof(ExcelLineStyle)))
                if (ToXl(candidate) == style) return candidate;
            return ExcelLineStyle.None;
        }

        // The first cell's side, for reading.
        private (XLBorderStyleValues Style, XLColor Color) Read()
        {
            var border = range.FirstCell().Style.Border;
            return index switch
            {
                ExcelBordersIndex.EdgeLeft => (border.LeftBorder, border.LeftBorderColor),
                ExcelBordersIndex.EdgeRight => (border.RightBorder, border.RightBorderColor),
                ExcelBordersIndex.EdgeTop => (border.TopBorder, border.TopBorderColor),
                ExcelBordersIndex.EdgeBottom => (border.BottomBorder, border.BottomBorderColor),
                _ => (border.DiagonalBorder, border.DiagonalBorderColor)
            };
        }

        private void Write(XLBorderStyleValues? style, XLColor color)
        {
            var border = range.Style.Border;
            switch (index)
            {
                case ExcelBordersIndex.EdgeLeft: if (style.HasValue) border.LeftBorder = style.Value; else border.LeftBorderColor = color; break;
                case ExcelBordersIndex.EdgeRight: if (style.HasValue) border.RightBorder = style.Value; else border.RightBorderColor = color; break;
                case ExcelBordersIndex.EdgeTop: if (style.HasValue) border.TopBorder = style.Value; else border.TopBorderColor = color; break;
                case ExcelBordersIndex.EdgeBottom: if (style.HasValue) border.BottomBorder = style.Value; else border.BottomBorderColor = color; break;
                case ExcelBordersIndex.InsideVertical:
                case ExcelBordersIndex.InsideHorizontal: if (style.HasValue) border.InsideBorder = style.Value; else border.InsideBorderColor = color; break;
                default:
                    border.DiagonalUp = index == ExcelBordersIndex.DiagonalUp;
                    border.DiagonalDown = index == ExcelBordersIndex.DiagonalDown;
                    if (style.HasValue) border.DiagonalBorder = style.Value; else border.DiagonalBorderColor = color;
                    break;
            }
        }

        public ExcelLineStyle LineStyle { get => FromXl(Read().Style); set => Write(ToXl(value), null); }
        public Color ColorRGB { get => RangeStyle.ToColor(Read().Color); set => Write(null, XLColor.FromColor(value)); }
    }

    /// <summary>
    /// A workbook style: it keeps each setting made on it and gives it to every block of cells whose
    /// CellStyleName is its name, at once and whenever a setting changes later.
    /// </summary>
    internal sealed class NamedStyle : IStyle, IFont, IBorders
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, Action<IStyle>> settings = new Dictionary<string, Action<IStyle>>();
        private readonly List<RangeStyle> cells = new List<RangeStyle>();

        internal NamedStyle(string name) => Name = name;

        internal void Attach(Range range)
        {
            var target = new RangeStyle(range.X);
            cells.Add(target);
            foreach (var setting in settings.Values)
                setting(target);
        }

        internal void Detach(Range range)
        {
            var key = new RangeStyle(range.X).Key;
            cells.RemoveAll(c => c.Key == key);
        }

        internal T Get<T>(string key, T fallback) => values.TryGetValue(key, out var value) ? (T)value : fallback;

        internal void Set<T>(string key, T value, Action<IStyle> apply)
        {
            values[key] = value;
            settings[key] = apply;
            foreach (var cell in cells)
                apply(cell);
        }

        public string Name { get; }
        public Color Color { get => Get("Color", Color.White); set => Set("Color", value, s => s.Color = value); }
        public bool Locked { get => Get("Locked", true); set => Set("Locked", value, s => s.Locked = value); }
        public bool WrapText { get => Get("WrapText", false); set => Set("WrapText", value, s => s.WrapText = value); }

        public ExcelHAlign HorizontalAlignment
        {
            get => Get("HAlign", ExcelHAlign.HAlignGeneral);
            set => Set("HAlign", value, s => s.HorizontalAlignment = value);
        }

        public ExcelVAlign VerticalAlignment
        {
            get => Get("VAlign", ExcelVAlign.VAlignBottom);
            set => Set("VAlign", value, s => s.VerticalAlignment = value);
        }

        public string NumberFormat { get => Get("NumberFormat", "General"); set => Set("NumberFormat", value, s => s.NumberFormat = value); }
        public IFont Font => this;
        public IBorders Borders => this;
        public void BeginUpdate() { }
        public void EndUpdate() { }

        bool IFont.Bold { get => Get("Font.Bold", false); set => Set("Font.Bold", value, s => s.Font.Bold = value); }
        bool IFont.Italic { get => Get("Font.Italic", false); set => Set("Font.Italic", value, s => s.Font.Italic = value); }
        double IFont.Size { get => Get("Font.Size", 11d); set => Set("Font.Size", value, s => s.Font.Size = value); }
        string IFont.FontName { get => Get("Font.Name", "Calibri"); set => Set("Font.Name", value, s => s.Font.FontName = value); }
        Color IFont.RGBColor { get => Get("Font.Color", Color.Black); set => Set("Font.Color", value, s => s.Font.RGBColor = value); }

        ExcelKnownColors IFont.Color
        {
            get => Enum.TryParse(((IFont)this).RGBColor.Name, out ExcelKnownColors known) ? known : ExcelKnownColors.Black;
            set => ((IFont)this).RGBColor = Color.FromName(value.ToString());
        }

        IBorder IBorders.this[ExcelBordersIndex index] => new NamedBorder(this, index);

        private sealed class NamedBorder : IBorder
        {
            private readonly NamedStyle style;
            private readonly ExcelBordersIndex index;

            internal NamedBorder(NamedStyle style, ExcelBordersIndex index)
            {
                this.style = style;
                this.index = index;
            }

            public ExcelLineStyle LineStyle
            {
                get => style.Get("Border" + index, ExcelLineStyle.None);
                set => style.Set("Border" + index, value, s => s.Borders[index].LineStyle = value);
            }

            public Color ColorRGB
            {
                get => style.Get("BorderColor" + index, Color.Black);
                set => style.Set("BorderColor" + index, value, s => s.Borders[index].ColorRGB = value);
            }
        }
    }
}
