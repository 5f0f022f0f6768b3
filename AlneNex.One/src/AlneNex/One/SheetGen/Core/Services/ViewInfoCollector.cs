/*
 * Indexes every viewport and schedule sheet instance in the document by the ID of its owner view,
 * which for these elements is the sheet they sit on. The index is built lazily on the first lookup
 * by one collector, and later lookups read only the dictionary, so placements made afterwards are
 * not seen. A titleblock service is also built once in the constructor, so its snapshot dates from
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen.Core.Services;

/// <summary>
///     Collects and organizes viewport and schedule sheet instances for efficient access during sheet creation.
///     Provides caching mechanisms to improve performance by avoiding repeated collector operations.
/// </summary>
public class ViewInfoCollector
{
    /// <summary>
    ///     The Revit document from which to collect views.
    /// </summary>
    private readonly Document _document;

    /// <summary>
    ///     Dictionary mapping view IDs to their corresponding viewport and schedule sheet instances.
    ///     Cached to improve performance during sheet creation operations.
    /// </summary>
    private Dictionary<long, List<Element>> _allSheetViewports;

    /// <summary>
    ///     Initializes a new instance of the ViewInfoCollector class and creates its titleblock service.
    /// </summary>
    /// <param name="doc">The Revit document from which to collect views and metadata.</param>
    public ViewInfoCollector(Document doc)
    {
        _document = doc;
        TitleBlockService = new TitleBlockService(doc);
    }

    public ITitleBlockService TitleBlockService { get; private set; }

    /// <summary>
    ///     Retrieves viewport and schedule sheet instances for a specific view.
    /// </summary>
    /// <param name="viewId">The view ID to find instances for.</param>
    /// <returns>List of elements associated with the specified view.</returns>
    internal List<Element> GetElementsByViewId(long viewId)
    {
        // The index is filled on first use only, and this instance has no way to refresh it.
        if (_allSheetViewports == null)
        {
            var types = new List<Type>();
            types.Add(typeof(Viewport));
            types.Add(typeof(ScheduleSheetInstance));
            var filter = new ElementMulticlassFilter(types);
            _allSheetViewports = new FilteredElementCollector(_document)
                .WherePasses(filter)
                .GroupBy(e => e.OwnerViewId.Value)
                .ToDictionary(viewGroup => viewGroup.Key, viewGroup => viewGroup.ToList());
        }

        // The list found here is the cached one, so a caller that changes it also changes later
        // results for that ID.
        if (_allSheetViewports.TryGetValue(viewId, out var elements)) return elements;

        // An unknown ID gets a fresh empty list, which is not stored in the cache.
        return new List<Element>();
    }
}
