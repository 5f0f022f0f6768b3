// Revit API stand-in (host program): a dockable pane was shown or hidden.
namespace Autodesk.Revit.UI.Events
{
    public class DockableFrameVisibilityChangedEventArgs : Autodesk.Revit.DB.Events.RevitAPIPostEventArgs
    {
        public DockableFrameVisibilityChangedEventArgs(DockablePaneId paneId, bool shown) { PaneId = paneId; DockableFrameShown = shown; }
        public DockablePaneId PaneId { get; }
        public bool DockableFrameShown { get; }
    }
}
