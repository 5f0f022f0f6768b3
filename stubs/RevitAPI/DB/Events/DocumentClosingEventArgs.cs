// Revit API stand-in (host program): a document is about to close.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : RevitAPIPreEventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; Cancellable = true; }
        public Document Document { get; }
        public int DocumentId => Document.GetHashCode();
    }
}
