// Revit API stand-in (host program): an element drawn along a curve (model and detail lines).
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
        public GraphicsStyle LineStyle { get; set; }
    }
}
