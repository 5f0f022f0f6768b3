// Revit API stand-in (host program): a curve drawn in one view.
namespace Autodesk.Revit.DB
{
    public class DetailCurve : CurveElement { }
}
