// Revit API stand-in (host program): an element of a document.
namespace Autodesk.Revit.DB
{
    public class Element : System.IDisposable
    {
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public virtual string Name { get; set; } = string.Empty;
        public Category Category { get; set; }
        public void Dispose() { }
    }
}
