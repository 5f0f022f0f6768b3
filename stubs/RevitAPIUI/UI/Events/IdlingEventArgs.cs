// Revit API stand-in (host program): the host has nothing to do.
namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : Autodesk.Revit.DB.Events.RevitAPIEventArgs
    {
        public void SetRaiseWithoutDelay() { }
    }
}
