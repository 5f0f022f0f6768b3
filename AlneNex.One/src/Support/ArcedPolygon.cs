/*
 * A polygon made of arcs that keeps both the arcs and an ordered vertex list inherited from
 * PolygonBase. The arc constructor orders the vertices with CurveOrdering.afgv. The point
 * constructor copies the vertices and leaves arcs null. Offset and OffsetAlongNormal rebuild every
 * arc and return a new polygon, so they need one made from arcs. OffsetAlongVector works only on
 * vertices and returns a polygon without arcs. Translate changes this polygon in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Autodesk.Revit.DB;

namespace Support
{
    class ArcedPolygon :  PolygonBase
    {
        private readonly List<Arc> arcs;

        public ArcedPolygon(IEnumerable<Arc> profileCurves)
        {
            arcs = profileCurves.ToList();
            // The vertices come only from the arcs at construction time. Later changes to the
            // vertices do not touch the arcs.
            vertexList = CurveOrdering.afgv(arcs);
        }
        public ArcedPolygon(List<XYZ> vertices)
        {
            vertexList.AddRange(vertices);
        }

        public List<Arc> Arcs
        {
            get
            {
                return arcs;
            }
        }

        public ArcedPolygon Translate(Vector3D dir)
        {
            for (int i = 0; i < vertexList.Count; i++)
            {
                // Each vertex is turned into a form that can take the Vector3D via afjt, moved,
                // and turned back via afju. It returns this, not a copy, and the arcs are not
                // moved.
                vertexList[i] = Measurements.afju(Measurements.afjt(vertexList[i]) + dir);
            }
            return this;
        }

        public ArcedPolygon Offset(double offset)
        {
            List<Arc> res = new List<Arc>();
            foreach (Arc arc in arcs)
            {
                var radius = arc.Radius;
                var center = arc.Center;
                // Example: radius 10 and offset 2 give 8, while a negative offset makes the arc
                // larger.
                var newRadius = radius - offset;
                try
                {
                    // Every rebuilt arc keeps the original start and end angles on the original X
                    // and Y axes.
                    Arc newArc = Arc.Create(center, newRadius, arc.GetEndParameter(0), arc.GetEndParameter(1), arc.XDirection, arc.YDirection);
                    res.Add(newArc);
                }
                catch (Exception ex)
                {
                    // A failed arc is logged and left out, so the result can have fewer arcs than
                    // the source.
                    Holder1654.LogError(SharedHolder124.bivu(), ex, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\QuickViews\\SpatialElementViews\\Helpers\\Polygon\\ArcedPolygon.cs", "Offset");
                }

            }
            return new ArcedPolygon(res);
        }

        public ArcedPolygon OffsetAlongNormal(double delta)
        {
            List<Arc> res = new List<Arc>();
            foreach (Arc arc in arcs)
            {
                var radius = arc.Radius;
                var strangeCenter = arc.Center;
                // Always moves along global Z by delta, whatever the arc's own plane is. The
                // radius stays the same.
                var center = strangeCenter.Add(new XYZ(0,0,delta));
 
                try
                {
                    Arc newArc = Arc.Create(center, radius, arc.GetEndParameter(0), arc.GetEndParameter(1), arc.XDirection, arc.YDirection);
                    res.Add(newArc);
                }
                catch (Exception ex)
                {
                    Holder1654.LogError(SharedHolder124.bivu(), ex, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\QuickViews\\SpatialElementViews\\Helpers\\Polygon\\ArcedPolygon.cs", "OffsetAlongNormal");
                }

            }
            return new ArcedPolygon(res);
        }

        public ArcedPolygon OffsetAlongVector(double delta, XYZ vector)
        {
            // Example: delta 2 and vector (0,1,0) move (1,1,0) to (1,3,0).
            return new ArcedPolygon(GetVertices().Select(x => x + delta * vector).ToList());
        }
    }
}
