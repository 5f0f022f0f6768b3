/*
 * Carries what one spreadsheet cell needs to be drawn in a legend: its text, row and column, row
 * height, alignment, rotation, fill and font, with colours as System.Drawing values. FontInfo uses
 * Arial as its name until another name is set.
 */
namespace AlneNex.One.Commons.VisualizeFeature.Models;

using System.Drawing;
public class CellInfo
{
    public string Value { get; set; }
    public int RowIndex { get; set; }
    public int ColumnIndex { get; set; }
    public double RowHeight { get; set; }
    public HorizontalAlignments HorizontalAlignment { get; set; }
    public VerticalAlignments VerticalAlignment { get; set; }
    public FontInfo CellFont { get; set; }
    public Color FillBackgroundColor { get; set; }
    public int TextOrientation { get; set; }
}


public class FontInfo
{
    public FontInfo()
    {
        Name = "Arial";
    }
    public string Name { get; set; }
    public double Size { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalic { get; set; }
    public bool IsUnderlined { get; set; }
    public Color FontColor { get; set; }
}
