// Revit API stand-in (host program): how a point's colour is packed.
namespace Autodesk.Revit.DB.PointClouds
{
    public enum PointCloudColorEncoding { ARGB = 0, ABGR = 1 }
}
