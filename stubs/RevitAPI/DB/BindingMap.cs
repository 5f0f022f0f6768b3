// Revit API stand-in (host program): the project parameters of a document (document.ParameterBindings).
namespace Autodesk.Revit.DB
{
    public class BindingMap : DefinitionBindingMap { }
}
