// Revit API stand-in (host program): an annotation family instance (tags, symbols).
namespace Autodesk.Revit.DB
{
    public class AnnotationSymbol : FamilyInstance
    {
        public AnnotationSymbolType AnnotationSymbolType => Symbol as AnnotationSymbolType;
    }

    public class AnnotationSymbolType : FamilySymbol { }
}
