// Revit API stand-in (host program): the unsaved set of views of the print dialog.
namespace Autodesk.Revit.DB
{
    public class InSessionViewSheetSet : APIObject, IViewSheetSet
    {
        public ViewSet Views { get; set; } = new ViewSet();
    }
}
