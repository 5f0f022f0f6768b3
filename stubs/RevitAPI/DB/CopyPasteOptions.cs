// Revit API stand-in (host program): options of copying elements between views or documents.
namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions : APIObject
    {
        private IDuplicateTypeNamesHandler handler;
        public void SetDuplicateTypeNamesHandler(IDuplicateTypeNamesHandler handler) { this.handler = handler; }
        public IDuplicateTypeNamesHandler GetDuplicateTypeNamesHandler() => handler;
    }

    public interface IDuplicateTypeNamesHandler
    {
        DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args);
    }

    public class DuplicateTypeNamesHandlerArgs : APIObject { }
    public enum DuplicateTypeAction { Abort = 0, UseDestinationTypes = 1 }
}
