// Revit API stand-in (host program): the base of host object types.
namespace Autodesk.Revit.DB
{
    public class HostObjAttributes : ElementType { }
}
