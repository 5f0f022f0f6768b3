// Revit API stand-in (host program): a saved set of views and sheets to print.
namespace Autodesk.Revit.DB
{
    public class ViewSheetSet : Element, IViewSheetSet
    {
        public ViewSet Views { get; set; } = new ViewSet();
    }
}
