// Revit API stand-in (host program): a construction phase.
namespace Autodesk.Revit.DB
{
    public class Phase : Element { }
}
