// Revit API stand-in (host program): a document is about to be saved.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentSavingEventArgs : RevitAPIPreEventArgs
    {
        public DocumentSavingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}
