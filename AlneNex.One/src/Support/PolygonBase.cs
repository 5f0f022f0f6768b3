/*
 * Gives a centroid and a unit normal for a shape stored as an ordered list of corner points that
 * subclasses fill. The centroid takes X and Y from a shoelace pass over the XY projection and Z
 * from a second pass over the XZ projection, so both projected areas must be non-zero. The normal
 * needs at least four vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Support;

internal abstract class PolygonBase
{
    /// <summary>
    /// Subclasses fill this list in place, and Vertices returns the same list, so an edit made
    /// through either one is seen by both.
    /// </summary>
    protected List<XYZ> vertexList;

    protected PolygonBase() => vertexList = [];

    /// <summary>
    ///     List of location points. Each point represents a corner of the geometric shape. The points are ordered in a
    ///     counterclockwise direction.
    /// </summary>
    public List<XYZ> Vertices => vertexList;

    /// <summary>
    ///     Calculates the center of mass according to vertices and returns it as XYZ object.
    /// </summary>
    /// <returns></returns>
    public XYZ GetCentroid()
    {
        double sumArea = 0.0,
            sumAreaX = 0.0,
            sumAreaY = 0.0,
            sumAreaXz = 0.0,
            sumAreaXzX = 0.0,
            sumAreaZ = 0.0;

        int thisPoint, prevPoint;

        thisPoint = 0;
        // prevPoint starts at the last index, so the first pass handles the closing side from the
        // last corner back to the first.
        prevPoint = Vertices.Count - 1;

        double areaSegment;

        while (thisPoint < Vertices.Count)
        {
            areaSegment = Vertices[thisPoint].X * Vertices[prevPoint].Y -
                          Vertices[prevPoint].X * Vertices[thisPoint].Y;
            sumArea += areaSegment;
            sumAreaX += (Vertices[thisPoint].X + Vertices[prevPoint].X) * areaSegment;
            sumAreaY += (Vertices[thisPoint].Y + Vertices[prevPoint].Y) * areaSegment;

            prevPoint = thisPoint;
            thisPoint++;
        }

        // The second pass runs the same sum on the XZ projection. If that area is near zero, as
        // for a shape lying at constant Z, the method returns the origin.
        thisPoint = 0;
        prevPoint = Vertices.Count - 1;

        while (thisPoint < Vertices.Count)
        {
            var areaSegmentV = Vertices[thisPoint].X * Vertices[prevPoint].Z -
                               Vertices[prevPoint].X * Vertices[thisPoint].Z;
            sumAreaXz += areaSegmentV;
            sumAreaXzX += (Vertices[thisPoint].X + Vertices[prevPoint].X) * areaSegmentV;
            sumAreaZ += (Vertices[thisPoint].Z + Vertices[prevPoint].Z) * areaSegmentV;

            prevPoint = thisPoint;
            thisPoint++;
        }

        // If area is zero return origin
        if (Math.Abs(sumArea) < 1e-7f || Math.Abs(sumAreaXz) < 1e-7f)
            return XYZAux.Origin();

        // Tripling the doubled signed area gives the 6A denominator. For corners
        // (0,0),(1,0),(1,1),(0,1), sumArea is -2 and sumAreaX and sumAreaY are -3, so X = -3/-6 =
        // 0.5 and Y = 0.5; the sign cancels out.
        sumArea *= 3.0;
        sumAreaXz *= 3.0;

        return SpatialElementAux.GetPoint(sumAreaX / sumArea,
            sumAreaY / sumArea,
            sumAreaZ / sumAreaXz);
    }

    /// <summary>
    ///     return normal calculated by two vectors consisted by 0-1 and 1-3 vertices
    /// </summary>
    /// <returns></returns>
    public XYZ GetNormal()
    {
        // For the counterclockwise unit square, v0-v1 is (-1,0,0) and v1-v3 is (1,-1,0), and their
        // cross product is (0,0,1).
        var side1 = Vertices[0] - Vertices[1];
        var side2 = Vertices[1] - Vertices[3];

        return (side1.CrossProduct(side2)).Normalize();
    }
}
