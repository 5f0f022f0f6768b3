/*
 * Polygon2D extended with an element id, an intersection flag and index, and a parameter value
 * with its maximum.
 */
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

    #endregion Public Properties
}
