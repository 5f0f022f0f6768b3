// Revit API stand-in (host program): a registered reader of point cloud files.
namespace Autodesk.Revit.DB.PointClouds
{
    public interface IPointCloudEngine
    {
        IPointCloudAccess CreatePointCloudAccess(string identifier);
        void Free();
    }
}
