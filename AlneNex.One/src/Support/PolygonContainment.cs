/*
 * Tests whether a point lies inside a polygon. Both are flattened to UV with Measurements.afjq,
 * and a winding count is summed over the edges. One lazily created instance serves all callers.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    internal partial class PolygonContainment
    {
        private static PolygonContainment instance;
        private PolygonContainment()
        {
        }

        /// <summary>
        /// The instance is created on first access and then reused.
        /// </summary>
        internal static PolygonContainment Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PolygonContainment();
                }

                return instance;
            }
        }
        public bool IsPolygonContains(List<XYZ> xyZArray, XYZ p1)
        {
            UVList vertices = new UVList(xyZArray);
            return PolygonContains(vertices, Measurements.afjq(p1));
        }
        /// <summary>
        /// Needs at least one vertex, because ElementAt(0) throws on an empty list.
        /// </summary>
        public bool PolygonContains(UVList polygon, UV point)
        {
            // Seeds o with the first vertex's value, so the first edge's difference k - o is
            // measured from its own start vertex.
            int o = affx(polygon.ElementAt(0), point);

            int wn = 0;
            for (int i = 0; i < polygon.Size; i++)
            {
                UV v1 = polygon.ElementAt(i);
                // The last edge wraps from the final vertex back to vertex 0, which closes the
                // polygon.
                UV v2 = polygon.ElementAt(i + 1 < polygon.Size ? i + 1 : 0);
                int k = affx(v2, point);
                int i2 = k - o;
                // i2 is passed by ref, so affz may change this edge's contribution before it is
                // added.
                affz(ref i2, v1, v2, point);
                wn += i2;
                o = k;
            }

            // Only a total of exactly 4 or -4 counts as inside. Zero or any other sum is outside.
            return wn == 4 || wn == -4;
        }
    }
}
