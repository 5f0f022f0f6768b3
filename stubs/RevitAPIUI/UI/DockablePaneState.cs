// Revit API stand-in (host program): where a dockable pane docks.
namespace Autodesk.Revit.UI
{
    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; } = DockPosition.Tabbed;
        public DockablePaneId TabBehind { get; set; }
        public Rectangle FloatingRectangle { get; set; }
        public void SetFloatingRectangle(Rectangle rect) { FloatingRectangle = rect; }
    }

    public enum DockPosition { Top = 56, Left = 59, Right = 60, Bottom = 57, Tabbed = 62, Floating = 63 }
}
