// Revit API stand-in (host program): a revision cloud drawn in a view.
namespace Autodesk.Revit.DB
{
    public class RevisionCloud : Element
    {
        public ElementId RevisionId { get; set; } = ElementId.InvalidElementId;
        public System.Collections.Generic.ISet<ElementId> GetSheetIds() => new System.Collections.Generic.HashSet<ElementId> { OwnerViewId };
    }
}
