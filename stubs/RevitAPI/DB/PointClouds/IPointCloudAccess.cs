// Revit API stand-in (host program): the access to one point cloud that an engine gives.
using System;

namespace Autodesk.Revit.DB.PointClouds
{
    public interface IPointCloudAccess
    {
        string GetName();
        PointCloudColorEncoding GetColorEncoding();
        Outline GetExtent();
        XYZ GetOffset();
        double GetUnitsToFeetConversionFactor();
        IPointSetIterator CreatePointSetIterator(PointCloudFilter rFilter, ElementId viewId);
        IPointSetIterator CreatePointSetIterator(PointCloudFilter rFilter, double density, ElementId viewId);
        int ReadPoints(PointCloudFilter rFilter, ElementId viewId, IntPtr buffer, int nBufferSize);
        void Free();
    }
}
