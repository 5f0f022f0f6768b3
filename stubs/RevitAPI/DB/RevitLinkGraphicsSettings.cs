// Revit API stand-in (host program): how a link shows in a view.
namespace Autodesk.Revit.DB
{
    public class RevitLinkGraphicsSettings : APIObject
    {
        public LinkVisibility LinkVisibilityType { get; set; } = LinkVisibility.ByHostView;
        public ElementId LinkedViewId { get; set; } = ElementId.InvalidElementId;
    }

    public enum LinkVisibility { ByHostView = 0, ByLinkView = 1, Custom = 2 }
}
