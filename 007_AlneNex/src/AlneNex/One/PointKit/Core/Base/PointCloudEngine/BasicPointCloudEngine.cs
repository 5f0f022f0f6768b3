/*
 * Point cloud engine that only hands out access objects: each identifier goes to
 * InstanceHolder1813.CreateAccess, and Free has nothing to release.
 */
using Autodesk.Revit.DB.PointClouds;
using Support;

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
        return InstanceHolder1813.CreateAccess(identifier);
    }

    public void Free()
    {
    }
}
