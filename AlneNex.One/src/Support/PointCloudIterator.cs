/*
 * Feeds points to Revit in batches. Each ReadPoints call asks PointCloudReader.GeneratePoints for
 * up to bufferSize points starting at a running index, then advances that index by the count
 * returned. Once the iterator is marked done, further calls return nothing.
 */
using System;
using Autodesk.Revit.DB.PointClouds;

namespace Support;

internal class PointCloudIterator : IPointSetIterator
{
    private readonly PointCloudFilter filter;
    private readonly AlneNex.One.PointKit.Core.Base.PointCloudEngine.PointCloudAccessBase access;
    /// <summary>
    /// Offset of the next point to request, so each call continues where the previous batch ended.
    /// </summary>
    private int pointIndex;
    private bool isDone;

    public PointCloudIterator(AlneNex.One.PointKit.Core.Base.PointCloudEngine.PointCloudAccessBase access, PointCloudFilter rFilter)
    {
        filter = rFilter;
        this.access = access;
        pointIndex = 0;
    }

    public int ReadPoints(IntPtr buffer, int bufferSize)
    {
        // After Free or the done check below, every call returns 0 and leaves the buffer
        // untouched.
        if (isDone)
        {
            return 0;
        }

        int num = PointCloudReader.GeneratePoints(access, filter, buffer, bufferSize, pointIndex);
        pointIndex += num;
        if (num < bufferSize)
        {
            isDone = true;
        }

        return num;
    }

    public void Free()
    {
        isDone = true;
    }
}
