/*
 * Small geometry holders pair a Revit element with its solids, or with mesh vertices and indices.
 * A UV point list lets PolygonChecker test whether a point lies inside a polygon after both are
 * converted to two-dimensional coordinates.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support;

internal class ElementSolids
{
    public Element Element { get; set; }
    public List<Solid> Solids { get; set; }
}

internal class ElementMesh
{
    public Element Element { get; set; }

    public List<XYZ> Vertices { get; set; }

    public List<int> Indices { get; set; }
}

internal class UvList
{
    readonly List<UV> m_points;
    //Constructor   
    public UvList(List<XYZ> XYZArray)
    {
        m_points = new List<UV>();
        foreach (XYZ xyz in XYZArray)
        {
            m_points.Add(xyz.ToUV());
        }
    }
/// <summary>
/// The index goes straight to the list, so it must lie in 0 to Size - 1.
/// </summary>
public UV this[int i] => m_points[i];
    public int Size => m_points.Count;
}

internal partial class PolygonChecker
{
    public bool PolyGonContains(List<XYZ> xyZArray, XYZ p1)
    {
        // The polygon vertices and the point are both converted with ToUV, so PolyGonContainsPoint
        // works on UV values only.
        var polyU = new UvList(xyZArray);
        return PolyGonContainsPoint(polyU, p1.ToUV());
    }
}
