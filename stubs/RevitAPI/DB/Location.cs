// Revit API stand-in (host program): where an element stands.
namespace Autodesk.Revit.DB
{
    public class Location : APIObject
    {
        public virtual bool Move(XYZ translation) => false;
        public virtual bool Rotate(Line axis, double angle) => false;
    }
}
