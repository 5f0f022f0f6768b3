/*
 * One cell of a loaded point cloud: the box its points lie in and the points themselves, in the
 * order they were added. PointCloudAccessBase builds a cell per non-empty grid cell and reads its
 * points back through PointsBuffer when Revit asks for them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using System.Collections.Generic;

namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine
{
    public class PointCloudCellStorage
    {
        private readonly List<CloudPoint> _points = new List<CloudPoint>();

        /// <summary>
        /// The colour and the random flag are for cells that make up their own points; cells
        /// built from a file take theirs from AddPoints.
        /// </summary>
        public PointCloudCellStorage(XYZ lowerLeft, XYZ upperRight, int color, bool randomize)
        {
            LowerLeft = lowerLeft;
            UpperRight = upperRight;
        }

        public XYZ LowerLeft { get; }

        public XYZ UpperRight { get; }

        public int NumberOfPoints => _points.Count;

        public IReadOnlyList<CloudPoint> PointsBuffer => _points;

        public void AddPoints(IEnumerable<CloudPoint> points)
        {
            _points.AddRange(points);
        }
    }
}
