/*
 * Static caches shared across the whole session: contained and cached elements keyed by a long id,
 * plus a report list and an element list. Entries stay until explicitly removed. Only
 * CashedElements has a setter and can be swapped for a new dictionary; the others stay the same
 * instances.
 */
#nullable disable
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;

namespace Support;

internal static class FilterCaches
{
    private static readonly List<Element> _elements = new List<Element>();

    internal static Dictionary<long, ContainedElement> ContainedElements { get; } = new Dictionary<long, ContainedElement>();

    internal static Dictionary<long, CashedElement> CashedElements { get; set; } = new Dictionary<long, CashedElement>();

    internal static List<Report> Reports { get; } = new List<Report>();
}
