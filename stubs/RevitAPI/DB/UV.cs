// Revit API stand-in (host program): a point or vector in 2D.
using System;

namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV() : this(0, 0) { }
        public UV(double u, double v) { U = u; V = v; }
        public static UV Zero => new UV(0, 0);
        public static UV BasisU => new UV(1, 0);
        public static UV BasisV => new UV(0, 1);
        public double U { get; }
        public double V { get; }
        public double this[int index] => index == 0 ? U : index == 1 ? V : throw new ArgumentOutOfRangeException(nameof(index));
        public UV Add(UV source) => new UV(U + source.U, V + source.V);
        public UV Subtract(UV source) => new UV(U - source.U, V - source.V);
        public UV Multiply(double value) => new UV(U * value, V * value);
        public UV Divide(double value) => new UV(U / value, V / value);
        public double GetLength() => Math.Sqrt(U * U + V * V);
        public UV Normalize() { var l = GetLength(); return l < 1e-12 ? Zero : Divide(l); }
        public double DotProduct(UV source) => U * source.U + V * source.V;
        public double CrossProduct(UV source) => U * source.V - V * source.U;
        public double DistanceTo(UV source) => Subtract(source).GetLength();
        public bool IsAlmostEqualTo(UV source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(UV source, double tolerance) => Math.Abs(U - source.U) <= tolerance && Math.Abs(V - source.V) <= tolerance;
        public static UV operator +(UV a, UV b) => a.Add(b);
        public static UV operator -(UV a, UV b) => a.Subtract(b);
        public static UV operator *(UV a, double value) => a.Multiply(value);
        public static UV operator *(double value, UV a) => a.Multiply(value);
        public static UV operator /(UV a, double value) => a.Divide(value);
        public override string ToString() => $"({U:0.000000000}, {V:0.000000000})";
    }
}
