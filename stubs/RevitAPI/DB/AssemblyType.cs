// Revit API stand-in (host program): a type of assemblies.
namespace Autodesk.Revit.DB
{
    public class AssemblyType : ElementType { }
}
