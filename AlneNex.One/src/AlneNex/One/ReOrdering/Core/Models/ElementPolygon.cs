/*
 * Polygon2D extended with an element id, an intersection flag and index, and a parameter value
 * with its maximum.
 */
using System.Linq;
using AlneNex.One.GeometryLibrary;

namespace AlneNex.One.ReOrdering.Core.Models;

public class ElementPolygon : Polygon2D
{
    #region Public Properties

    public int IntersectIndex { get; set; }

    public double Parameter { get; set; }

    public double MaxParameter { get; set; }

    public long Id { get; set; }

    public bool IsIntersect { get; set; }

    /// <summary>
    /// The polygon's smallest X in plan.
    /// </summary>
    public double Left => GetVertices().Min(v => v.X);

    /// <summary>
    /// The polygon's largest Y in plan.
    /// </summary>
    public double Top => GetVertices().Max(v => v.Y);


    #endregion Public Properties
}
