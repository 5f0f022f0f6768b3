// Revit API stand-in (host program): one point of a point cloud: coordinates and colour.
using System.Runtime.InteropServices;

namespace Autodesk.Revit.DB.PointClouds
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CloudPoint
    {
        public float X;
        public float Y;
        public float Z;
        public int Color;

        public CloudPoint(double x, double y, double z, int color) { X = (float)x; Y = (float)y; Z = (float)z; Color = color; }

        public static implicit operator XYZ(CloudPoint point) => new XYZ(point.X, point.Y, point.Z);
    }
}
