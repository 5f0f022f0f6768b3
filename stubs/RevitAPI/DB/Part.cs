// Revit API stand-in (host program): a part made by dividing an element.
namespace Autodesk.Revit.DB
{
    public class Part : Element { }
}
