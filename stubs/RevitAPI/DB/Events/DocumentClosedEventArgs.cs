// Revit API stand-in (host program): a document was closed.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosedEventArgs : RevitAPIPostEventArgs
    {
        public DocumentClosedEventArgs(Document document) { DocumentId = document.GetHashCode(); }
        public int DocumentId { get; }
    }
}
