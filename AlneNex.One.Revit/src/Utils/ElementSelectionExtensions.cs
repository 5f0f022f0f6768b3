/*
 * Helpers for fitting a box around chosen elements: the elements as the document holds them now
 * (ids it no longer resolves are dropped), the corners of their bounding boxes in a view, and the
 * per-axis lowest and highest of a set of points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Utils;

public static class ElementSelectionExtensions
{
    public static IEnumerable<Element> GetElementSelectionFor(this IEnumerable<Element> elements, Document document) =>
        elements.Where(e => e != null).Select(e => document.GetElement(e.Id)).Where(e => e != null);

    /// <summary>
    /// Item1 holds each element's box minimum and Item2 its maximum; elements without a box in the
    /// view are left out.
    /// </summary>
    public static (List<XYZ>, List<XYZ>) GetMaxMinCoordOf(this IEnumerable<Element> elements, View view)
    {
        var boxes = elements.Select(e => e.get_BoundingBox(view)).Where(b => b != null).ToList();
        return (boxes.Select(b => b.Min).ToList(), boxes.Select(b => b.Max).ToList());
    }

    public static XYZ Min(this IEnumerable<XYZ> points) =>
        new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));

    public static XYZ Max(this IEnumerable<XYZ> points) =>
        new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
}
