// Revit API stand-in (host program): the result of projecting on or intersecting curves.
namespace Autodesk.Revit.DB
{
    public class IntersectionResult : APIObject
    {
        public XYZ XYZPoint { get; set; }
        public UV UVPoint { get; set; }
        public double Distance { get; set; }
        public double Parameter { get; set; }
    }
}
