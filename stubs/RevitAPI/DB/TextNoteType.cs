// Revit API stand-in (host program): a type of text notes.
namespace Autodesk.Revit.DB
{
    public class TextNoteType : LineAndTextAttrSymbol { }

    public class LineAndTextAttrSymbol : ElementType { }
}
