// Revit API stand-in (host program): an add-in's binding to a Revit command.
using System;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class AddInCommandBinding
    {
        internal AddInCommandBinding(RevitCommandId commandId) { RevitCommandId = commandId; }
        public RevitCommandId RevitCommandId { get; }
        public event EventHandler<ExecutedEventArgs> Executed;
        public event EventHandler<CanExecuteEventArgs> CanExecute;
        public event EventHandler<BeforeExecutedEventArgs> BeforeExecuted;
    }
}
