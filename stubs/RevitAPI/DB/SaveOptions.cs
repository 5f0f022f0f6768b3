// Revit API stand-in (host program): options of Document.Save.
namespace Autodesk.Revit.DB
{
    public class SaveOptions : APIObject
    {
        public bool Compact { get; set; }
    }
}
