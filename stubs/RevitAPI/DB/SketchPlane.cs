// Revit API stand-in (host program): a plane that a view or element is sketched on.
namespace Autodesk.Revit.DB
{
    public class SketchPlane : Element
    {
        public Plane GetPlane() => Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);
        public static SketchPlane Create(Document document, Plane plane) => document.Add(new SketchPlane());
    }
}
