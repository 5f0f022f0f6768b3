// Revit API stand-in (host program): options for copying elements (duplicate type names handling).
namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions : APIObject
    {
        public CopyPasteOptions() { }
    }
}
