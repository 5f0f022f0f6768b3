/*
 * Carries the title and content text style ids with their font sizes as one result. The
 * constructor copies the four arguments into settable properties without any checks, so null ids
 * are kept as given.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Commons.LegendUtil.Models
{
    public class TextStyleResult
    {
        public TextStyleResult(ElementId titleStyleId, ElementId contentStyleId, double titleFontSize, double contentFontSize)
        {
            TitleTextStyleId = titleStyleId;
            ContentTextStyleId = contentStyleId;
            TitleFontSize = titleFontSize;
            ContentFontSize = contentFontSize;
        }

        public ElementId TitleTextStyleId { get; set; }
        public ElementId ContentTextStyleId { get; set; }
        public double TitleFontSize { get; set; }
        public double ContentFontSize { get; set; }

        /// <summary>
        /// The font colours a legend's text cells take: TextColor for a cell with text,
        /// EmptyValueColor for a blank one. Nothing sets them yet, so both stay Color.Empty.
        /// </summary>
        public System.Drawing.Color TextColor { get; set; }
        public System.Drawing.Color EmptyValueColor { get; set; }
    }
}
