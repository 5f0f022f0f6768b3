// Revit API stand-in (host program): a document was created.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentCreatedEventArgs : RevitAPIPostEventArgs
    {
        public DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}
