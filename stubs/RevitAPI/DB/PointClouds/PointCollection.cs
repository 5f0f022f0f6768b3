// Revit API stand-in (host program): the points a read of a point cloud gave.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.PointClouds
{
    public class PointCollection : IEnumerable<CloudPoint>, System.IDisposable
    {
        private readonly List<CloudPoint> points;
        internal PointCollection(List<CloudPoint> points) { this.points = points; }
        public int Count => points.Count;
        public IEnumerator<CloudPoint> GetEnumerator() => points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => points.GetEnumerator();
        public void Dispose() { }
    }
}
