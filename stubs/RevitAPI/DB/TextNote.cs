// Revit API stand-in (host program): a text note drawn in one view.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        public string Text { get; set; } = string.Empty;
        public XYZ Coord { get; set; } = XYZ.Zero;
        public TextNoteType TextNoteType => Document?.GetElement(TypeId) as TextNoteType;

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
        {
            document.EnsureModifiable();
            return document.Add(new TextNote { Text = text ?? string.Empty, Coord = position, OwnerViewId = viewId, TypeId = typeId ?? ElementId.InvalidElementId, Category = Category.GetCategory(document, BuiltInCategory.OST_TextNotes) });
        }
    }
}
