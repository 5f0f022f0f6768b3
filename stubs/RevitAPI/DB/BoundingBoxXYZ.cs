// Revit API stand-in (host program): a box given by Min and Max in the coordinates of its Transform.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxXYZ : APIObject
    {
        public BoundingBoxXYZ() { }
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
        public bool get_MinEnabled(int dimension) => Enabled;
        public bool get_MaxEnabled(int dimension) => Enabled;
        public void set_MinEnabled(int dimension, bool value) { }
        public void set_MaxEnabled(int dimension, bool value) { }
        public bool get_BoundEnabled(int bound, int dimension) => Enabled;
        public XYZ get_Bounds(int index) => index == 0 ? Min : Max;
    }
}
