// Revit API stand-in (host program): a bound Revit command ran.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ExecutedEventArgs : Autodesk.Revit.DB.Events.RevitAPIPostEventArgs
    {
        public ExecutedEventArgs(Document activeDocument, RevitCommandId commandId) { ActiveDocument = activeDocument; CommandId = commandId; }
        public Document ActiveDocument { get; }
        public RevitCommandId CommandId { get; }
    }

    public class BeforeExecutedEventArgs : Autodesk.Revit.DB.Events.RevitAPIPreEventArgs
    {
        public BeforeExecutedEventArgs(Document activeDocument, RevitCommandId commandId) { ActiveDocument = activeDocument; CommandId = commandId; }
        public Document ActiveDocument { get; }
        public RevitCommandId CommandId { get; }
        public bool UsingCommandData { get; set; }
    }

    public class CanExecuteEventArgs : Autodesk.Revit.DB.Events.RevitAPIEventArgs
    {
        public CanExecuteEventArgs(Document activeDocument, RevitCommandId commandId) { ActiveDocument = activeDocument; CommandId = commandId; }
        public Document ActiveDocument { get; }
        public RevitCommandId CommandId { get; }
        public bool CanExecute { get; set; }
    }
}
