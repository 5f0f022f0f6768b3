/*
 * Measures and projects points against a plane using its origin, normal and in-plane axes.
 * SignedDistanceTo feeds ProjectOnto, which feeds ProjectInto, and Evaluate maps plane coordinates
 * back to a model point, so Evaluate(ProjectInto(p)) gives ProjectOnto(p).
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions;

/// <summary>
/// Provides extension methods for planes to simplify common geometric operations.
/// </summary>
public static class PlaneExtensions
{
    /// <summary>
    /// Calculates the signed distance from the plane surface to the given point.
    /// </summary>
    /// <param name="plane">The plane being measured from.</param>
    /// <param name="p">The point to calculate the distance to.</param>
    /// <returns>The signed distance from the plane surface to the given point. Positive if the point is on the plane's side, negative otherwise.</returns>
    public static double SignedDistanceTo(this Plane plane, XYZ p)
    {
        var oProjected = p.Subtract(plane.Origin);

        // The dot product with the normal is a distance because a Revit plane keeps its normal at
        // unit length; with origin (0,0,0) and normal (0,0,1), point (3,4,5) gives 5 and (3,4,-2)
        // gives -2.
        return plane.Normal.DotProduct(oProjected);
    }
    
    /// <summary>
    /// Projects the current point ONTO the plane surface
    /// </summary>
    /// <param name="plane">The plane to project onto</param>
    /// <param name="p">The point to project</param>
    /// <returns>The projected point on the plane surface</returns>
    public static XYZ ProjectOnto(this Plane plane, XYZ p)
    {
        var distanceToPlane = plane.SignedDistanceTo(p);

        // Moving the point back along the normal by that distance removes its normal component:
        // (3,4,5) becomes (3,4,0).
        return p.Subtract(distanceToPlane * plane.Normal);
    }

    /// <summary>
    /// Projects a 3D point onto the plane surface and returns its UV coordinates
    /// </summary>
    /// <param name="plane">The plane to project onto</param>
    /// <param name="p">The point to project</param>
    /// <returns>The UV coordinates of the projected point on the plane</returns>
    public static UV ProjectInto(this Plane plane, XYZ p)
    {
        var projection = plane.ProjectOnto(p);
        // Coordinates are measured from the plane's origin, so the origin itself maps to (0,0).
        var projSubOrigin = projection.Subtract(plane.Origin);

        // Dot products with the in-plane axes give the coordinates; with XVec (1,0,0) and YVec
        // (0,1,0), point (3,4,5) gives UV (3,4).
        var u = projSubOrigin.DotProduct(plane.XVec);
        var v = projSubOrigin.DotProduct(plane.YVec);

        return new UV(u, v);
    }

    /// <summary>
    /// Evaluates the geometry of the plane surface at the given UV position
    /// </summary>
    /// <param name="plane">The plane</param>
    /// <param name="p">The UV coordinates</param>
    /// <returns>The evaluated point on the plane surface</returns>
    public static XYZ Evaluate(this Plane plane, UV p)
    {
        // Origin plus U along XVec plus V along YVec; UV (3,4) on that plane gives (3,4,0).
        return plane.Origin
            .Add(plane.XVec.Multiply(p.U))
            .Add(plane.YVec.Multiply(p.V));
    }

}
