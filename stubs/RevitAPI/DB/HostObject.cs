// Revit API stand-in (host program): an element that hosts others (walls, floors, roofs ...).
namespace Autodesk.Revit.DB
{
    public class HostObject : Element { }
}
