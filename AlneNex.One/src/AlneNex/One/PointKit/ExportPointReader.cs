/*
 * Reads the points of a cloud for the export: the filter of the box to read and the points that
 * pass it. The box is the section box of the active 3D view (Section), or, with Edge_Min, three
 * planes on the minimum edges of the cloud's own bounding box, which every point of the cloud
 * passes. Boxes are in model coordinates and are taken into the cloud's own through its transform.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;

namespace AlneNex.One.PointKit
{
    internal enum BoundingBoxAxisAlignment
    {
        Section,
        Edge_Min
    }

    internal class ExportPointReader
    {
        internal static ExportPointReader Instance { get; } = new ExportPointReader();

        /// <summary>
        /// Null when there is no such box: the active view is no 3D view with its section box on,
        /// or the cloud reports no bounding box.
        /// </summary>
        internal PointCloudFilter CreatePointCloudFilterBySection(PointCloudInstance pointCloud, BoundingBoxAxisAlignment alignment = BoundingBoxAxisAlignment.Section)
        {
            var planes = new List<Plane>();
            if (alignment == BoundingBoxAxisAlignment.Section)
            {
                if (!(pointCloud.Document.ActiveView is View3D view) || !view.IsSectionBoxActive) return null;

                var box = view.GetSectionBox();
                for (int i = 0; i < 3; i++)
                {
                    var axis = box.Transform.get_Basis(i).Normalize();
                    planes.Add(Plane.CreateByNormalAndOrigin(axis, box.Transform.OfPoint(box.Min)));
                    planes.Add(Plane.CreateByNormalAndOrigin(-axis, box.Transform.OfPoint(box.Max)));
                }
            }
            else
            {
                var box = pointCloud.get_BoundingBox(null);
                if (box == null) return null;

                for (int i = 0; i < 3; i++)
                {
                    planes.Add(Plane.CreateByNormalAndOrigin(box.Transform.get_Basis(i), box.Transform.OfPoint(box.Min)));
                }
            }

            var toCloud = pointCloud.GetTransform().Inverse;
            return PointCloudFilterFactory.CreateMultiPlaneFilter(planes
                .Select(p => Plane.CreateByNormalAndOrigin(toCloud.OfVector(p.Normal), toCloud.OfPoint(p.Origin)))
                .ToList());
        }

        internal PointCollection GetPoints(PointCloudInstance pointCloud, PointCloudFilter filter, double averageDistance, int numberOfPoints)
        {
            return pointCloud.GetPoints(filter, averageDistance, numberOfPoints);
        }
    }
}
