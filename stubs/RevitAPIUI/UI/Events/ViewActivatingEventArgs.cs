// Revit API stand-in (host program): a view is about to become the active view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatingEventArgs : Autodesk.Revit.DB.Events.RevitAPIPreEventArgs
    {
        public ViewActivatingEventArgs(Document document, View currentActiveView, View newActiveView)
        { Document = document; CurrentActiveView = currentActiveView; NewActiveView = newActiveView; }
        public Document Document { get; }
        public View CurrentActiveView { get; }
        public View NewActiveView { get; }
    }
}
