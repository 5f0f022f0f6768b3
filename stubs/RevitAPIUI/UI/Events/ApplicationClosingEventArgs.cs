// Revit API stand-in (host program): the session is closing.
namespace Autodesk.Revit.UI.Events
{
    public class ApplicationClosingEventArgs : Autodesk.Revit.DB.Events.RevitAPIPreEventArgs { }
}
