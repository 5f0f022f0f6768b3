// Revit API stand-in (host program): the geometry of an element: a list of geometry objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> items;
        public GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }
        private Transform transform = Transform.Identity;
        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(items) { transform = transform * this.transform };

        /// <summary>The axis-aligned box around the solids' box corners and the curves' end points, as transformed.</summary>
        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = new List<XYZ>();
            foreach (var item in items)
            {
                if (item is Solid solid && solid.BoundingBox != null)
                    foreach (var x in new[] { solid.BoundingBox.Min.X, solid.BoundingBox.Max.X })
                        foreach (var y in new[] { solid.BoundingBox.Min.Y, solid.BoundingBox.Max.Y })
                            foreach (var z in new[] { solid.BoundingBox.Min.Z, solid.BoundingBox.Max.Z })
                                points.Add(solid.BoundingBox.Transform.OfPoint(new XYZ(x, y, z)));
                if (item is Curve curve) { points.Add(curve.GetEndPoint(0)); points.Add(curve.GetEndPoint(1)); }
            }
            if (points.Count == 0) return null;
            points = points.Select(transform.OfPoint).ToList();
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
