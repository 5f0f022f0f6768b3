// Revit API stand-in (host program): the session has finished starting.
namespace Autodesk.Revit.DB.Events
{
    public class ApplicationInitializedEventArgs : RevitAPIPostEventArgs { }
}
