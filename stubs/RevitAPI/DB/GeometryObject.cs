// Revit API stand-in (host program): the base of geometry objects.
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject : APIObject
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public bool IsElementGeometry { get; set; } = true;
        public Visibility Visibility { get; set; } = Visibility.Visible;
    }

    public enum Visibility { Invisible = 0, Visible = 1 }
}
