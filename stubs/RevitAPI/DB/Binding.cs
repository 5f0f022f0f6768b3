// Revit API stand-in (host program): how a project parameter is bound to categories.
namespace Autodesk.Revit.DB
{
    public abstract class Binding : APIObject { }
}
