// Revit API stand-in (host program): a placed point cloud; GetPoints reads it through its type's registered engine.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB.PointClouds;

namespace Autodesk.Revit.DB
{
    public class PointCloudInstance : Element
    {
        private Transform transform = Transform.Identity;
        private PointCloudFilter selectionFilter;

        public Transform GetTransform() => transform;
        public void SetTransform(Transform value) => transform = value;
        public bool SupportsOverrides() => true;
        public PointCloudFilter GetSelectionFilter() => selectionFilter;
        public void SetSelectionFilter(PointCloudFilter filter) => selectionFilter = filter;
        public PointCloudFilter FilterAction { get; set; }

        public static PointCloudInstance Create(Document document, ElementId typeId, Transform transform)
        {
            if (!(document.GetElement(typeId) is PointCloudType type)) throw new Exceptions.ArgumentException("typeId is not a point cloud type.");
            return document.Add(new PointCloudInstance { TypeId = typeId, transform = transform ?? Transform.Identity, Name = type.Name, Category = Category.GetCategory(document, BuiltInCategory.OST_PointClouds) });
        }

        /// <summary>Reads up to numPoints points that pass the filter, in the instance's coordinates.</summary>
        public PointCollection GetPoints(PointCloudFilter filter, double averageDistance, int numPoints)
        {
            var result = new List<CloudPoint>();
            var access = (Document?.GetElement(TypeId) as PointCloudType)?.CreateAccess();
            if (access == null) return new PointCollection(result);
            var iterator = access.CreatePointSetIterator(filter, averageDistance, ElementId.InvalidElementId);
            const int block = 4096;
            var size = Marshal.SizeOf<CloudPoint>();
            var buffer = Marshal.AllocHGlobal(block * size);
            try
            {
                int read;
                while (result.Count < numPoints && (read = iterator.ReadPoints(buffer, block)) > 0)
                    for (int i = 0; i < read && result.Count < numPoints; i++)
                    {
                        var p = Marshal.PtrToStructure<CloudPoint>(buffer + i * size);
                        if (filter == null || filter.TestPoint(p)) result.Add(p);
                    }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                iterator.Free();
            }
            return new PointCollection(result);
        }
    }
}
