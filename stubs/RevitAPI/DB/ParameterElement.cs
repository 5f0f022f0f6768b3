// Revit API stand-in (host program): the element of a project parameter.
namespace Autodesk.Revit.DB
{
    public class ParameterElement : Element
    {
        public InternalDefinition Definition { get; set; }
        public InternalDefinition GetDefinition() => Definition;
    }
}
