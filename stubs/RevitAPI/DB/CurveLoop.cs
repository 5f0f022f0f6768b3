// Revit API stand-in (host program): a chain of curves.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();
        public CurveLoop() { }
        public static CurveLoop Create(IList<Curve> curves) { var loop = new CurveLoop(); foreach (var c in curves) loop.Append(c); return loop; }
        public static CurveLoop CreateViaCopy(CurveLoop original) => Create(original.curves);
        public int NumberOfCurves() => curves.Count;
        public void Append(Curve curve) => curves.Add(curve);
        public bool IsOpen() => curves.Count == 0 || !curves.Last().GetEndPoint(1).IsAlmostEqualTo(curves.First().GetEndPoint(0), 1e-6);
        public double GetExactLength() => curves.Sum(c => c.Length);
        public void Transform(Transform transform) { for (int i = 0; i < curves.Count; i++) curves[i] = curves[i].CreateTransformed(transform); }
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }
}
