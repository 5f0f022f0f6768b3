// Revit API stand-in (host program): the style of a table cell (font, colours, borders, alignment) and which parts of it override the section's.
namespace Autodesk.Revit.DB
{
    public class TableCellStyle : APIObject
    {
        private TableCellStyleOverrideOptions options = new TableCellStyleOverrideOptions();

        public string FontName { get; set; } = "Arial";
        public double TextSize { get; set; } = 10;
        public bool IsFontBold { get; set; }
        public bool IsFontItalic { get; set; }
        public bool IsFontUnderline { get; set; }
        public Color TextColor { get; set; } = new Color(0, 0, 0);
        public Color BackgroundColor { get; set; } = new Color(255, 255, 255);
        public ElementId BorderTopLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderBottomLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderLeftLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderRightLineStyle { get; set; } = ElementId.InvalidElementId;
        public HorizontalAlignmentStyle FontHorizontalAlignment { get; set; } = HorizontalAlignmentStyle.Left;

        public TableCellStyleOverrideOptions GetCellStyleOverrideOptions() => options.Copy();
        public void SetCellStyleOverrideOptions(TableCellStyleOverrideOptions overrideOptions) => options = overrideOptions.Copy();

        internal TableCellStyle Copy()
        {
            var copy = (TableCellStyle)MemberwiseClone();
            copy.options = options.Copy();
            return copy;
        }
    }

    public class TableCellStyleOverrideOptions : APIObject
    {
        public bool Font { get; set; }
        public bool FontSize { get; set; }
        public bool Bold { get; set; }
        public bool Italics { get; set; }
        public bool Underline { get; set; }
        public bool FontColor { get; set; }
        public bool BackgroundColor { get; set; }
        public bool HorizontalAlignment { get; set; }
        public bool BorderTopLineStyle { get; set; }
        public bool BorderBottomLineStyle { get; set; }
        public bool BorderLeftLineStyle { get; set; }
        public bool BorderRightLineStyle { get; set; }

        internal TableCellStyleOverrideOptions Copy() => (TableCellStyleOverrideOptions)MemberwiseClone();
    }

    public enum HorizontalAlignmentStyle { Left = 1, Center = 2, Right = 4 }

    /// <summary>A block of merged cells, first and last row and column included.</summary>
    public class TableMergedCell : APIObject
    {
        public TableMergedCell() { }
        public TableMergedCell(int top, int left, int bottom, int right) { Top = top; Left = left; Bottom = bottom; Right = right; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Bottom { get; set; }
        public int Right { get; set; }
    }
}
