// Revit API stand-in (host program): the type of a linked Revit model.
namespace Autodesk.Revit.DB
{
    public class RevitLinkType : ElementType
    {
        public bool IsNestedLink { get; set; }
        public AttachmentType AttachmentType { get; set; } = AttachmentType.Overlay;
        public static bool IsLoaded(Document document, ElementId typeId) => document.GetElement(typeId) is RevitLinkType t && t.Loaded;
        /// <summary>Stand-in: whether the link is loaded.</summary>
        public bool Loaded { get; set; } = true;
    }

    public enum AttachmentType { Attachment = 0, Overlay = 1 }
}
