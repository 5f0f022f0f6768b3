// Revit API stand-in (host program): a set of views and sheets to print.
namespace Autodesk.Revit.DB
{
    public interface IViewSheetSet
    {
        ViewSet Views { get; set; }
    }
}
