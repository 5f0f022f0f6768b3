// Revit API stand-in (host program): a straight detail line.
namespace Autodesk.Revit.DB
{
    public class DetailLine : DetailCurve { }
}
