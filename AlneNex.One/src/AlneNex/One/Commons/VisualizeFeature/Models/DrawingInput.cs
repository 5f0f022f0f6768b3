/*
 * Extends a cell's data with the details needed to draw it in Revit: input type, text style id,
 * text position, four point values, alignment, line width and border style. MergedFirstInstance
 * collects the XlsIO ranges of a merge together with its start offsets and its total width and
 * height.
 */
namespace AlneNex.One.Commons.VisualizeFeature.Models;

using Autodesk.Revit.DB;
using Syncfusion.XlsIO;
using System.Collections.Generic;

public class MergedFirstInstance
{
    public double StartWidth { get; set; }
    public double StartHeight { get; set; }
    public double TotalWidth { get; set; }
    public double TotalHeight { get; set; }
    public List<IRange> Instances { get; set; } = new List<IRange>();
}
public class DrawingInput : CellInfo
{
    public InputTypes TypeName { get; set; }
    public ElementId TextStyleId { get; set; }
    public double TextXPosition { get; set; }
    public double TextYPosition { get; set; }
    public double Point1 { get; set; }
    public double Point2 { get; set; }
    public double Point3 { get; set; }
    public double Point4 { get; set; }
    public int FontAlignment { get; set; }
    public double LineWidth { get; set; }
    public BorderLinestyles CellBorderLinestyle { get; set; }

    /// <summary>
    /// Gives the cell's font the colour (a cell read without a font gets a default one).
    /// </summary>
    public void SetFontColor(System.Drawing.Color color)
    {
        CellFont ??= new FontInfo();
        CellFont.FontColor = color;
    }

}
