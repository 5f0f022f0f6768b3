// Revit API stand-in (host program): an imported CAD file placed in the model.
namespace Autodesk.Revit.DB
{
    public class ImportInstance : Element
    {
        public bool IsLinked { get; set; }
    }
}
