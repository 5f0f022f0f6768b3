// Revit API stand-in (host program): what a pane provider sets up: its page and where it docks.
using System.Windows;

namespace Autodesk.Revit.UI
{
    public class DockablePaneProviderData
    {
        public FrameworkElement FrameworkElement { get; set; }
        public IFrameworkElementCreator FrameworkElementCreator { get; set; }
        public DockablePaneState InitialState { get; set; } = new DockablePaneState();
        public bool VisibleByDefault { get; set; } = true;
        public ContextualHelp ContextualHelp { get; set; }
        public bool EditorInteraction { get; set; }
    }

    public interface IFrameworkElementCreator
    {
        FrameworkElement CreateFrameworkElement();
    }
}
