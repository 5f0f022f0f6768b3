// Replacement for the native remeshing library (outside code, not to be had): meshes a point set into triangles. It does not
// pivot a ball over the points as the library's name says; it triangulates them by their plan (x, y) position, a Delaunay
// triangulation (Bowyer-Watson), which gives the surface of a scan seen from above. Its time grows with the square of the
// point count, which suits small clouds.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlneNex_ReMesh
{
    public unsafe class RemeshBPA
    {
        private GCHandle verticesHandle;

        ~RemeshBPA()
        {
            if (verticesHandle.IsAllocated) verticesHandle.Free();
        }

        /// <summary>
        /// Reads count points (x, y, z triples of doubles) at points and answers the mesh: its vertices as x, y, z triples
        /// at vertices (ptsCount of them, the input points; the memory stays with this object) and its triangles as index
        /// triples into them (faceCount of them). Points on the plan position of an earlier point are left out of the
        /// triangles.
        /// </summary>
        public void RemeshPoint(IntPtr points, int count, ref double* vertices, ref List<List<int>> faces, ref int ptsCount, ref int faceCount)
        {
            var coordinates = new double[count * 3];
            Marshal.Copy(points, coordinates, 0, coordinates.Length);
            if (verticesHandle.IsAllocated) verticesHandle.Free();
            verticesHandle = GCHandle.Alloc(coordinates, GCHandleType.Pinned);
            vertices = (double*)verticesHandle.AddrOfPinnedObject();
            ptsCount = count;

            faces = Triangulate(coordinates, count);
            faceCount = faces.Count;
        }

        private static List<List<int>> Triangulate(double[] coordinates, int count)
        {
            var seen = new HashSet<(double, double)>();
            var xs = new List<double>();
            var ys = new List<double>();
            var indices = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (!seen.Add((coordinates[3 * i], coordinates[3 * i + 1]))) continue;
                xs.Add(coordinates[3 * i]);
                ys.Add(coordinates[3 * i + 1]);
                indices.Add(i);
            }

            var faces = new List<List<int>>();
            if (xs.Count < 3) return faces;

            // A triangle far around every point starts the triangulation; its corners come last.
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            for (int i = 0; i < xs.Count; i++)
            {
                minX = Math.Min(minX, xs[i]); maxX = Math.Max(maxX, xs[i]);
                minY = Math.Min(minY, ys[i]); maxY = Math.Max(maxY, ys[i]);
            }
            var size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1.0) * 100;
            var midX = (minX + maxX) / 2;
            var midY = (minY + maxY) / 2;
            var n = xs.Count;
            xs.Add(midX - size); ys.Add(midY - size);
            xs.Add(midX + size); ys.Add(midY - size);
            xs.Add(midX); ys.Add(midY + size);

            var triangles = new List<Triangle> { new Triangle(n, n + 1, n + 2, xs, ys) };
            for (int p = 0; p < n; p++)
            {
                var bad = triangles.FindAll(t => t.CircleContains(xs[p], ys[p]));
                var edges = new List<(int, int)>();
                foreach (var t in bad)
                {
                    foreach (var edge in t.Edges())
                    {
                        var shared = bad.Exists(o => !ReferenceEquals(o, t) && o.HasEdge(edge.Item1, edge.Item2));
                        if (!shared) edges.Add(edge);
                    }
                }
                triangles.RemoveAll(t => bad.Contains(t));
                foreach (var (a, b) in edges)
                {
                    triangles.Add(new Triangle(a, b, p, xs, ys));
                }
            }

            foreach (var t in triangles)
            {
                if (t.A >= n || t.B >= n || t.C >= n) continue;
                faces.Add(new List<int> { indices[t.A], indices[t.B], indices[t.C] });
            }
            return faces;
        }

        private sealed class Triangle
        {
            private readonly double centerX;
            private readonly double centerY;
            private readonly double radiusSquared;

            public Triangle(int a, int b, int c, List<double> xs, List<double> ys)
            {
                A = a;
                B = b;
                C = c;
                double ax = xs[a], ay = ys[a], bx = xs[b], by = ys[b], cx = xs[c], cy = ys[c];
                var d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
                if (Math.Abs(d) < 1e-12)
                {
                    // Three points on one line: no circle; nothing lies inside it.
                    radiusSquared = -1;
                    return;
                }
                centerX = ((ax * ax + ay * ay) * (by - cy) + (bx * bx + by * by) * (cy - ay) + (cx * cx + cy * cy) * (ay - by)) / d;
                centerY = ((ax * ax + ay * ay) * (cx - bx) + (bx * bx + by * by) * (ax - cx) + (cx * cx + cy * cy) * (bx - ax)) / d;
                radiusSquared = (ax - centerX) * (ax - centerX) + (ay - centerY) * (ay - centerY);
            }

            public int A { get; }
            public int B { get; }
            public int C { get; }

            public bool CircleContains(double x, double y) =>
                (x - centerX) * (x - centerX) + (y - centerY) * (y - centerY) < radiusSquared;

            public IEnumerable<(int, int)> Edges()
            {
                yield return (A, B);
                yield return (B, C);
                yield return (C, A);
            }

            public bool HasEdge(int u, int v) =>
                (A == u || B == u || C == u) && (A == v || B == v || C == v);
        }
    }
}
