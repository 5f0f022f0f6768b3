// Revit API stand-in (host program): the base of the API's event arguments.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs
    {
        public bool Cancellable { get; protected set; }
        public bool IsValidObject => true;
    }

    public class RevitAPIPreEventArgs : RevitAPIEventArgs
    {
        private bool cancelled;
        public bool IsCancelled() => cancelled;
        public void Cancel() { cancelled = true; }
    }

    public class RevitAPIPostEventArgs : RevitAPIEventArgs
    {
        public RevitAPIEventStatus Status { get; set; } = RevitAPIEventStatus.Succeeded;
    }

    public enum RevitAPIEventStatus { Failed = -1, Succeeded = 0, Cancelled = 1 }
}
