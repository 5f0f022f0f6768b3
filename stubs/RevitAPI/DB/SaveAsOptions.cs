// Revit API stand-in (host program): options of Document.SaveAs.
namespace Autodesk.Revit.DB
{
    public class SaveAsOptions : APIObject
    {
        public bool OverwriteExistingFile { get; set; }
        public bool Compact { get; set; }
        public int MaximumBackups { get; set; } = 3;
    }
}
