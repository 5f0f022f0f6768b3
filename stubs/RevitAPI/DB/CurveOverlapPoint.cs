// Revit API stand-in (host program): a point where two curves meet.
namespace Autodesk.Revit.DB
{
    public class CurveOverlapPoint : APIObject
    {
        internal CurveOverlapPoint(XYZ point, double firstParameter, double secondParameter) { Point = point; FirstParameter = firstParameter; SecondParameter = secondParameter; }
        public XYZ Point { get; }
        public double FirstParameter { get; }
        public double SecondParameter { get; }
        public CurveOverlapPointType Type => CurveOverlapPointType.Intersection;
    }

    public enum CurveOverlapPointType { Intersection = 0, OverlapStart = 1, OverlapEnd = 2 }
}
