// Revit API stand-in (host program): the temporary modes of a view.
namespace Autodesk.Revit.DB
{
    public class TemporaryViewModes : APIObject
    {
        private readonly View view;
        internal TemporaryViewModes(View view) { this.view = view; }
        public bool IsModeActive(TemporaryViewMode mode) => view.IsInTemporaryViewMode(mode);
        public bool IsModeAvailable(TemporaryViewMode mode) => view.CanUseTemporaryVisibilityModes();
        public bool IsModeEnabled(TemporaryViewMode mode) => view.CanUseTemporaryVisibilityModes();
        public void DeactivateAllModes() => view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
    }
}
