// Revit API stand-in (host program): which points of a cloud a read takes: those on the inner side of every plane.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.PointClouds
{
    public class PointCloudFilter : System.IDisposable
    {
        private readonly List<Plane> planes;
        internal PointCloudFilter(IList<Plane> planes) { this.planes = planes.ToList(); }
        public bool IsValidObject => true;
        public bool TestPoint(CloudPoint point) => planes.All(p => p.Normal.DotProduct((XYZ)point - p.Origin) >= 0);
        /// <summary>-1: the cell is outside, 1: inside, 0: partly.</summary>
        public int TestCell(XYZ min, XYZ max)
        {
            var corners = new[] { min, max, new XYZ(min.X, min.Y, max.Z), new XYZ(min.X, max.Y, min.Z), new XYZ(max.X, min.Y, min.Z), new XYZ(min.X, max.Y, max.Z), new XYZ(max.X, min.Y, max.Z), new XYZ(max.X, max.Y, min.Z) };
            var inside = corners.Count(c => TestPoint(new CloudPoint(c.X, c.Y, c.Z, 0)));
            return inside == 8 ? 1 : inside == 0 ? -1 : 0;
        }
        /// <summary>True when no point in the box can pass.</summary>
        public bool PrepareForCell(XYZ min, XYZ max, int numTests) => TestCell(min, max) == -1;
        public void Dispose() { }
    }
}
