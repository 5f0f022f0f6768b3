// Revit API stand-in (host program): makes point cloud filters.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.PointClouds
{
    public static class PointCloudFilterFactory
    {
        public static PointCloudFilter CreateMultiPlaneFilter(IList<Plane> planes) => new PointCloudFilter(planes);
        public static PointCloudFilter CreateMultiPlaneFilter(IList<Plane> planes, int exactPlaneCount) => new PointCloudFilter(planes);
    }
}
