// Revit API stand-in (host program): a reference to an element (what selection returns).
namespace Autodesk.Revit.DB
{
    public class Reference : APIObject
    {
        public Reference(Element element) { ElementId = element.Id; UniqueId = element.UniqueId; }
        public ElementId ElementId { get; }
        public string UniqueId { get; }
        public ElementId LinkedElementId { get; set; } = ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; set; }
        public UV UVPoint { get; set; }
        public ElementReferenceType ElementReferenceType { get; set; } = ElementReferenceType.REFERENCE_TYPE_NONE;
        public string ConvertToStableRepresentation(Document document) => UniqueId;
        public static Reference ParseFromStableRepresentation(Document document, string representation) =>
            document.GetElement(representation) is Element e ? new Reference(e) : null;
    }

    public enum ElementReferenceType { REFERENCE_TYPE_NONE = 0, REFERENCE_TYPE_LINEAR = 1, REFERENCE_TYPE_SURFACE = 2, REFERENCE_TYPE_FOREIGN = 3, REFERENCE_TYPE_INSTANCE = 4, REFERENCE_TYPE_CUT_EDGE = 5, REFERENCE_TYPE_MESH = 6 }
}
