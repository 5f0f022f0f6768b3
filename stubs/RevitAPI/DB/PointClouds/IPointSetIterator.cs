// Revit API stand-in (host program): reads the points of a cloud in blocks.
using System;

namespace Autodesk.Revit.DB.PointClouds
{
    public interface IPointSetIterator
    {
        int ReadPoints(IntPtr buffer, int bufferSize);
        void Free();
    }
}
