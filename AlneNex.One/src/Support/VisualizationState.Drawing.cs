/*
 * What the legend creator draws with: the text type for a cell's font (an existing text type of
 * that size, font and style, or a copy of the document's first one made for it), a text note at the
 * cell's text position, and a detail line in a colour. Positions and sizes arrive in inches (as the
 * legend's inputs hold them) and go to Revit in feet; a font size in points.
 */
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Revit.Extensions;

namespace Support
{
    internal static partial class VisualizationState
    {
        internal static Element GetTextStyle(double height, bool bold, bool italic, bool underline, string family, Document document)
        {
            var name = $"{family} {height}pt{(bold ? " Bold" : string.Empty)}{(italic ? " Italic" : string.Empty)}{(underline ? " Underline" : string.Empty)}";
            var textTypes = new FilteredElementCollector(document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();
            var existing = textTypes.FirstOrDefault(t => t.Name == name);
            if (existing != null || textTypes.Count == 0)
            {
                return existing;
            }

            var textType = textTypes[0].Duplicate(name);
            textType.get_Parameter(BuiltInParameter.TEXT_SIZE)?.Set(height / 72.0 / 12.0);
            textType.LookupParameter("Text Font")?.Set(family);
            textType.LookupParameter("Bold")?.Set(bold ? 1 : 0);
            textType.LookupParameter("Italic")?.Set(italic ? 1 : 0);
            textType.LookupParameter("Underline")?.Set(underline ? 1 : 0);
            return textType;
        }

        internal static TextNote DrawTextNote(Document document, View view, string content, DrawingInput input)
        {
            var position = new XYZ(input.TextXPosition / 12.0, input.TextYPosition / 12.0, 0);
            var typeId = input.TextStyleId ?? document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);
            return TextNote.Create(document, view.Id, position, content ?? string.Empty, typeId);
        }

        internal static DetailCurve DrawLine(XYZ start, XYZ end, System.Drawing.Color color, View view, Document document)
        {
            var line = document.Create.NewDetailCurve(view, Line.CreateBound(start, end));
            view.SetElementOverrides(line.Id, new OverrideGraphicSettings().SetProjectionLineColor(color.ToRevitColor()));
            return line;
        }
    }
}
