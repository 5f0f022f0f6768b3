/*
 * Static caches shared across the whole session: contained and cached elements keyed by a long id,
 * plus a report list and an element list. Entries stay until explicitly removed. Only
 * CashedElements has a setter and can be swapped for a new dictionary; the others stay the same
 * instances. The contains calculation (written from the Contains tab that calls it) finds the
 * elements of the chosen categories whose location lies inside a container (room, space, area or
 * a containing element) and groups them per category, family and type of what is contained.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;

namespace Support;

internal static class FilterCaches
{
    private static readonly List<Element> _elements = new List<Element>();

    internal static Dictionary<long, ContainedElement> ContainedElements { get; } = new Dictionary<long, ContainedElement>();

    internal static Dictionary<long, CashedElement> CashedElements { get; set; } = new Dictionary<long, CashedElement>();

    internal static List<Report> Reports { get; } = new List<Report>();

    /// <summary>
    /// Starts a calculation afresh: nothing of an earlier run stays cached.
    /// </summary>
    internal static void Initialize()
    {
        _elements.Clear();
        ContainedElements.Clear();
        CashedElements = new Dictionary<long, CashedElement>();
        Reports.Clear();
    }

    /// <summary>
    /// One ElementsContainer per kind (category, family, type) of the elements of the given
    /// categories that lie in the container. An element found in several containers is one
    /// ContainedElement listing them all.
    /// </summary>
    internal static Dictionary<ContainerKey, ElementsContainer> GetElementsByCoordinateFilterExtended(Document doc, Element container, List<long> categoryIds, List<View> areaPlans, ICustomLogger logger)
    {
        var results = new Dictionary<ContainerKey, ElementsContainer>();
        var candidates = new FilteredElementCollector(doc).WhereElementIsNotElementType()
            .Where(e => e.Category != null && e.Id != container.Id && categoryIds.Contains(e.Category.Id.Value));
        foreach (Element element in candidates)
        {
            var point = GetPoint(element);
            if (point == null || !IsInside(container, point, areaPlans))
                continue;
            var type = doc.GetElement(element.GetTypeId()) as ElementType;
            var key = new ContainerKey { Document = doc, Id = container.Id.Value, CategoryId = element.Category.Id.Value, FamilyName = type?.FamilyName ?? "N/A", TypeName = type?.Name ?? "N/A" };
            if (!results.TryGetValue(key, out var elementsContainer))
                results.Add(key, elementsContainer = new ElementsContainer(container, key.FamilyName, key.TypeName, element.Category.Name, key.CategoryId));
            if (ContainedElements.TryGetValue(element.Id.Value, out var contained))
                contained.AddContainer(elementsContainer);
            else
                ContainedElements.Add(element.Id.Value, new ContainedElement(doc, element.Id.Value, elementsContainer));
        }
        return results;
    }

    /// <summary>
    /// A part as container: the elements of the given categories within its extents.
    /// </summary>
    internal static Dictionary<ContainerKey, ElementsContainer> GetElementsByPartsInsideContainter(Document doc, Element part, List<long> categoryIds, ICustomLogger logger) =>
        GetElementsByCoordinateFilterExtended(doc, part, categoryIds, new List<View>(), logger);

    private static XYZ GetPoint(Element element)
    {
        if (element.Location is LocationPoint locationPoint)
            return locationPoint.Point;
        if (element.Location is LocationCurve locationCurve)
            return locationCurve.Curve.Evaluate(0.5, true);
        var box = element.get_BoundingBox(null);
        return box == null ? null : (box.Min + box.Max) / 2;
    }

    private static bool IsInside(Element container, XYZ point, List<View> areaPlans)
    {
        if (container is Room room)
            return room.IsPointInRoom(point);
        if (container is Space space)
            return space.IsPointInSpace(point);
        // An area is bounded in its area plan; other containers by their extents.
        var plan = container is Area area ? areaPlans?.FirstOrDefault(v => v.GenLevel?.Id == area.LevelId) : null;
        var box = container.get_BoundingBox(plan);
        return box != null && point.X >= box.Min.X && point.X <= box.Max.X && point.Y >= box.Min.Y && point.Y <= box.Max.Y
            && (container is Area || point.Z >= box.Min.Z && point.Z <= box.Max.Z);
    }
}
