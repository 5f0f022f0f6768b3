// Revit API stand-in (host program): a registered dockable pane: shown or hidden.
namespace Autodesk.Revit.UI
{
    public class DockablePane
    {
        private readonly DockablePaneRegistration registration;
        private bool shown;
        internal DockablePane(DockablePaneId id, DockablePaneRegistration registration)
        {
            Id = id;
            this.registration = registration;
            shown = registration.Data.VisibleByDefault;
        }
        public DockablePaneId Id { get; }
        public bool IsValidObject => true;
        public string GetTitle() => registration.Title;
        public bool IsShown() => shown;
        public void Show() => SetShown(true);
        public void Hide() => SetShown(false);
        private void SetShown(bool value)
        {
            if (shown == value) return;
            shown = value;
            ExternalEvent.Application?.RaiseDockableFrameVisibilityChanged(Id, value);
        }
        public static bool PaneExists(DockablePaneId id) => ExternalEvent.Application?.DockablePanes.ContainsKey(id.Guid) == true;
        public static bool PaneIsRegistered(DockablePaneId id) => PaneExists(id);
        public static bool PaneIsBuiltIn(DockablePaneId id) => false;
        public object FrameworkElement => registration.Data.FrameworkElement;
    }
}
