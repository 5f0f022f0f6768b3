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
        public GeometryElement GetTransformed(Transform transform) => this;
        public BoundingBoxXYZ GetBoundingBox() => null;
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
