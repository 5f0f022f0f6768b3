// Revit API stand-in (host program): a document was opened.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : RevitAPIPostEventArgs
    {
        public DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}
