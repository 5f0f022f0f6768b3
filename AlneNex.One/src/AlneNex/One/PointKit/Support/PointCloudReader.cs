/*
 * Reads a block of points of a loaded cloud into Revit's buffer for PointCloudIterator: the points
 * that pass the filter, from the given index on.
 */
using System;
using Autodesk.Revit.DB.PointClouds;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;

namespace Support
{
    internal static class PointCloudReader
    {
        internal static int GeneratePoints(PointCloudAccessBase access, PointCloudFilter filter, IntPtr buffer, int bufferSize, int startIndex)
        {
            return access.ReadSomePoints(filter, buffer, bufferSize, startIndex);
        }
    }
}
