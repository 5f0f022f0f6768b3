/*
 * Abstract base for curves bounded by a start and an end point; subclasses decide length, equality
 * and copying, and the constructor stores the given point objects by reference, uncopied.
 */
using System;
using AlneNex.One.GeometryLibrary.Point;

namespace AlneNex.One.GeometryLibrary
{
    public abstract class BaseCurve : IEquatable<BaseCurve>, ICloneable
    {
        public BaseCurve(Point3D startPoint, Point3D endPoint)
        {
            this.StartPoint = startPoint;
            this.EndPoint = endPoint;
        }

        public Point3D StartPoint { get; set; }

        public Point3D EndPoint { get; set; }

        public abstract double Length();

        public abstract bool Equals(BaseCurve baseCurve);

        public abstract object Clone();
    }
}
