// Revit API stand-in (host program): the answer to ExternalEvent.Raise.
namespace Autodesk.Revit.UI
{
    public enum ExternalEventRequest { Accepted = 0, Pending = 1, Denied = 2, TimedOut = 3 }
}
