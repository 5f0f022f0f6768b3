/*
 * Models a closed shape as ordered corners plus the edge lines between them, and builds moved and
 * offset copies. Built from corners, it records a bound line for every side longer than about 10
 * mm. Built from lines, it keeps the lines and takes its corners from CurveOrdering. Translate
 * changes the corners and Lines in place and returns the same object, while the
 * Offset and OffsetAlong methods return new instances built from corners, so those get fresh
 * lines. Contains, Intersects and IsCutBy compare the XY extents and the lines of two instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Media.Media3D;
using Autodesk.Revit.DB;

namespace Support;

/// <summary>
/// Represent rectangular geometry object in 3D space and also containing its vertices. 
/// </summary>
internal class OffsetPolygon : PolygonBase
{
    /// <summary>
    /// Sides at or below this length get no entry in Lines, so a shape with a repeated consecutive
    /// corner has fewer lines than vertices.
    /// </summary>
    private readonly double DefMaxOffsetLength = 0.0328084; // 10mm measured in feet

    
    public OffsetPolygon() : base()
    {
    }
    
    /// <summary>
    /// Constructor with location points defined.
    /// </summary>
    /// <param name="vertices">List of location points. Each point represents a corner of the geometric shape. The points are ordered in a counterclockwise direction.</param>
    internal OffsetPolygon(IList<XYZ> vertices) : base()
    {
        vertexList.AddRange(vertices);

        for (int i = 0; i < Vertices.Count; i++)
        {
            int j = i + 1;
            // Wrapping j to 0 closes the shape: with four corners, the last side runs from index 3
            // back to index 0.
            if (j >= Vertices.Count) j = 0;
            
            if (Vertices[i].DistanceTo(Vertices[j]) > DefMaxOffsetLength )
            {
                Lines.Add(Line.CreateBound(Vertices[i],Vertices[j]));
            }
        }

    }

    /// <summary>
    /// The lines are kept as given, and the vertex list is replaced by whatever
    /// CurveOrdering.GetVerticesFromCurves derives from those same lines.
    /// </summary>
    internal OffsetPolygon(IEnumerable<Line> elines) 
    {
        Lines = elines.ToList();
        vertexList = CurveOrdering.GetVerticesFromCurves(Lines);
    }
    
    /// <summary>
    /// Gets width of rectangle.
    /// </summary>
    public double Width => GeometryConstants.GetDistance(Vertices[0], Vertices[1]);
    
    /// <summary>
    /// Gets height of rectangle.
    /// </summary>
    public double Height => GeometryConstants.GetDistance(Vertices[1], Vertices[2]);
    
    public List<Line> Lines { get; } = [];

    /// <summary>
    /// Moves every corner by converting it to a Vector3D, adding dir and converting back. The list
    /// is edited in place and every entry of Lines is moved by dir as well.
    /// </summary>
    public OffsetPolygon Translate(Vector3D dir)
    {
        for (int i = 0; i < Vertices.Count; i++)
        {
            Vertices[i] = (Vertices[i].GetVector3D() + dir).GetXyz();
        }

        var shift = dir.GetXyz();
        for (int i = 0; i < Lines.Count; i++)
        {
            Lines[i] = Line.CreateBound(Lines[i].GetEndPoint(0).Add(shift), Lines[i].GetEndPoint(1).Add(shift));
        }

        return this;
    }
    public OffsetPolygon Translate(XYZ dir)
    {
        for (int i = 0; i < Vertices.Count; i++)
        {
            Vertices[i] = Vertices[i].Add(dir);
        }

        for (int i = 0; i < Lines.Count; i++)
        {
            Lines[i] = Line.CreateBound(Lines[i].GetEndPoint(0).Add(dir), Lines[i].GetEndPoint(1).Add(dir));
        }

        return this;
    }

    /// <summary>
    /// Offsets each side of the rectangle by the specified distance value.
    /// </summary>
    /// <param name="delta">Distance for offsetting</param>
    /// <returns></returns>
    public OffsetPolygon Offset(double delta)
    {
        // For each corner j, both neighbouring sides are shifted and then intersected, and the
        // first intersection point becomes the new corner. The result always has the same corner
        // count as this shape.
        var newVertices = new List<XYZ>();
        var count = Vertices.Count;
        for (int j = 0; j < count; j++)
        {
            // The previous index wraps around: with four corners, j=0 gives i=3 and k=1.
            var i = j - 1;
            if (i < 0)
                i += count;

            var k = (j + 1) % count;

            var vectorOn = Vertices[j] - Vertices[i];
            var normOnNull = vectorOn.Normalize();
            // The shift for a side is its unit direction scaled by delta, crossed with the vector
            // returned by GetNormal. The same vector is applied to both ends of the side.
            var shiftBefore = normOnNull.Multiply(delta)
                .CrossProduct(GetNormal());
            var conturPointBefore = Vertices[i].Add(shiftBefore);
            var conturPointStart = Vertices[j].Add(shiftBefore);


            var vectorAfter = (Vertices[k] - Vertices[j]).Normalize();
            var shiftBAfter = vectorAfter.Multiply(delta)
                .CrossProduct(GetNormal());
            var conturPointFin = Vertices[j].Add(shiftBAfter);
            var conturPointAfter = Vertices[k].Add(shiftBAfter);

            // The shifted incoming side (before to start) and the shifted outgoing side (fin to
            // after) are intersected. Only p1 is kept.
            var intersect = GeometryConstants.IntersectionPoints(out var p1, out var p2, conturPointBefore,
                conturPointStart, conturPointFin, conturPointAfter);

            newVertices.Add(p1);
        }

        return new OffsetPolygon(newVertices);
    }

    /// <summary>
    /// Offsets the specified sides of the rectangle by the specified distance values.
    /// </summary>
    /// <param name="right">Right side offset distance</param>
    /// <param name="top">Top side offset distance</param>
    /// <param name="left">Left side offset distance</param>
    /// <param name="bottom">Bottom side offset distance</param>
    /// <returns></returns>
    public OffsetPolygon Offset(double right, double top, double left, double bottom)
    {
        var newVertices = new List<XYZ>();

        // A side that ends at corner n uses d[n]. With four corners, side 3→0 uses right, 0→1 uses
        // top, 1→2 uses left and 2→3 uses bottom. The list has four entries, so the shape may have
        // at most four corners.
        var d = new List<double>() { right, top, left, bottom };


        var count = Vertices.Count;
        for (int j = 0; j < count; j++)
        {
            var i = j - 1;
            if (i < 0)
                i += count;

            var k = (j + 1) % count;

            var vectorOn = (Vertices[j] - Vertices[i]).Normalize();
            var shiftBefore = vectorOn.Multiply(d[j])
                .CrossProduct(GetNormal());
            var conturPointBefore = Vertices[i].Add(shiftBefore);
            var conturPointStart = Vertices[j].Add(shiftBefore);


            var vectorAfter = (Vertices[k] - Vertices[j]).Normalize();
            // Because k==0 maps to 0, this is always d[k], the same entry that side j→k receives
            // when k is the corner being processed.
            var shiftBAfter = vectorAfter.Multiply(d[k == 0 ? 0 : k])
                .CrossProduct(GetNormal());
            var conturPointFin = Vertices[j].Add(shiftBAfter);
            var conturPointAfter = Vertices[k].Add(shiftBAfter);

            var intersect = GeometryConstants.IntersectionPoints(out var p1, out var p2, conturPointBefore,
                conturPointStart, conturPointFin, conturPointAfter);

            newVertices.Add(p1);
        }

        return new OffsetPolygon(newVertices);
    }

    /// <summary>
    /// Offsets each side of the rectangle by the specified distance values for individually.
    /// </summary>
    /// <param name="topRight">Diagonal top-right offset distance</param>
    /// <param name="top">Top side offset distance</param>
    /// <param name="topLeft">Diagonal top-left offset distance</param>
    /// <param name="bottomRight">Diagonal right-bottom offset distance</param>
    /// <param name="bottom">Bottom side offset distance</param>
    /// <param name="bottomLeft">Diagonal bottom-left distance</param>
    /// <returns></returns>
    public OffsetPolygon Offset(double topRight, double top, double topLeft, double bottomRight, double bottom, double bottomLeft)
    {
        var newVertices = new List<XYZ>();

        // The order here differs from the parameter order: bottomLeft comes before bottomRight.
        var d = new List<double>() { topRight, top, topLeft, bottomLeft, bottom, bottomRight };

        var count = Vertices.Count;
        var j = 0;
        for (int k = 0; k < count; k++)
        {
            var i = k - 1;
            if (i < 0)
                i += count;

            var l = (k + 1) % count;

            // Halfway through, one entry is skipped. With four corners, j takes the values 0, 1,
            // 3, 4, so corner 0 uses (topRight, top), corner 1 uses (top, topLeft), corner 2 uses
            // (bottomLeft, bottom) and corner 3 uses (bottom, bottomRight). With five corners, j+1
            // reaches 6 and runs past the list.
            if (k == count / 2)
            {
                j++;
            }

            var vectorOn = (Vertices[k] - Vertices[i]).Normalize();
            var shiftBefore = vectorOn.Multiply(d[j])
                .CrossProduct(GetNormal());
            var conturPointBefore = Vertices[i].Add(shiftBefore);
            var conturPointStart = Vertices[k].Add(shiftBefore);


            var vectorAfter = (Vertices[l] - Vertices[k]).Normalize();
            var shiftBAfter = vectorAfter.Multiply(d[j+1])
                .CrossProduct(GetNormal());
            var conturPointFin = Vertices[k].Add(shiftBAfter);
            var conturPointAfter = Vertices[l].Add(shiftBAfter);

            var intersect = GeometryConstants.IntersectionPoints(out var p1, out var p2, conturPointBefore,
                conturPointStart, conturPointFin, conturPointAfter);

            newVertices.Add(p1);
            j++;
        }
        
        return new OffsetPolygon(newVertices);
    }

    /// <summary>
    /// Offset rectangle along its normal
    /// </summary>
    /// <param name="delta"></param>
    /// <returns></returns>
    public OffsetPolygon OffsetAlongNormal(double delta)
    {
        // GetNormal is evaluated for every vertex, and each corner moves by normal × delta, so a
        // negative delta moves the shape the other way.
        return new OffsetPolygon(Vertices.Select(x => x.Add(GetNormal().Multiply(delta))).ToList());
    }
    
    /// <summary>
    /// Offset rectangle along the specified vector
    /// </summary>
    /// <param name="delta"></param>
    /// <param name="vector"></param>
    /// <returns></returns>
    public OffsetPolygon OffsetAlongVector(double delta,XYZ vector)
    {
        // The vector is scaled as given and not normalized, so the distance moved is delta times
        // the vector's length.
        return new OffsetPolygon(this.Vertices.Select(x=>x.Add(vector.Multiply(delta))).ToList());
    }

    /// <summary>
    /// Gets center point of rectangle in XY plane.
    /// </summary>
    /// <returns></returns>
    public XYZ GetCenterPointInXY()
    {
        // The sums are divided by 4 whatever the corner count, so this is the mean only when there
        // are exactly four corners. For the unit square it gives (0.5, 0.5, 0).
        var x = Vertices.Sum(x => x.X) / 4;
        var y = Vertices.Sum(x => x.Y) / 4;
        return SpatialElementAux.GetPoint(x, y, 0);
    }

    /// <summary>
    /// Gets center point of rectangle in 3 dimensions.
    /// </summary>
    /// <returns></returns>
    public XYZ GetCenterPoint()
    {
        var x = Vertices.Sum(x => x.X) / 4;
        var y = Vertices.Sum(x => x.Y) / 4;
        var z = Vertices.Sum(x => x.Z) / 4;
        return SpatialElementAux.GetPoint(x, y, z);
    }

    /// <summary>
    /// Passes either when Contains finds one shape inside the other, or when any side of this shape
    /// intersects any side of the other according to CurvePointOps.
    /// </summary>
    public bool Intersects(OffsetPolygon other)
    {
        if (Contains(other))
        {
            return true;
        }

        var lines1 = Lines.ToList();
        var lines2 = other.Lines.ToList();

        for (var i = 0; i < lines1.Count; i++)
        for (var j = 0; j < lines2.Count; j++)
            if (CurvePointOps.Intersects(lines1[i], lines2[j]))
            {
                return true;
            }

        return false;
    }

    /// <summary>
    /// This is the line test from Intersects without the Contains step, so a shape lying wholly
    /// inside another without touching its sides is not counted here.
    /// </summary>
    public bool IsCutBy(OffsetPolygon other)
    {
        var lines1 = Lines.ToList();
        var lines2 = other.Lines.ToList();

        for (var i = 0; i < lines1.Count; i++)
        for (var j = 0; j < lines2.Count; j++)
            if (CurvePointOps.Intersects(lines1[i], lines2[j]))
                return true;

        return false;
    }


    /// <summary>
    /// Checks if this rectangle's bound box contains another rectangle inside.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Contains(OffsetPolygon other)
    {
        var p1 = this.GetLeftest();
        var p2 = other.GetLeftest();


        // Only X and Y extents are compared; Z is ignored.
        var minFx = Vertices.Min(v => v.X);
        var minFy = Vertices.Min(v => v.Y);
        var maxFx = Vertices.Max(v => v.X);
        var maxFy = Vertices.Max(v => v.Y);

        var minSx = other.Vertices.Min(v => v.X);
        var minSy = other.Vertices.Min(v => v.Y);
        var maxSx = other.Vertices.Max(v => v.X);
        var maxSy = other.Vertices.Max(v => v.Y);

        // The leftmost point gives a shape's smallest X, and all its extents must lie inside the
        // other shape's. The comparisons are strict, so extents touching an edge of the other
        // shape's extents do not count as inside.
        if (p1.X > minSx && maxFx < maxSx && minFy > minSy && maxFy < maxSy)
        {
            return true;
        }

        if (p2.X > minFx && maxSx < maxFx && minSy > minFy && maxSy < maxFy)
        {
            return true;
        }

        return false;
    }
}
