/*
 * Point cloud engine that only hands out access objects: each identifier, the path of an ASCII
 * point cloud file, is loaded into a PointCloudAccessBase, and Free has nothing to release.
 */
using Autodesk.Revit.DB.PointClouds;

namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine;

public class BasicPointCloudEngine : IPointCloudEngine
{
    private PointCloudEngineType type;

    public BasicPointCloudEngine(PointCloudEngineType type)
    {
        this.type = type;
    }

    public IPointCloudAccess CreatePointCloudAccess(string identifier)
    {
        return new PointCloudAccessBase(identifier);
    }

    public void Free()
    {
    }
}
