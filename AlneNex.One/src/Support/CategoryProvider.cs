/*
 * Builds and caches lists of category view models for the whole model, the active view and an
 * element selection. Each list is made by grouping supported elements by category and flattening
 * the groups with the shared visibility dictionary. The lists, the dictionary and the last view id
 * are static, so every instance shares one cache. Reset clears the lists through Resest and makes
 * the next active-view request rebuild its list.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.OneFilter.CommonLibrary;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.VisualizeFeature;
using System.Collections.Generic;
using System.Linq;

namespace Support;

internal partial class CategoryProvider
{
    private readonly Document uidoc;
    private static IList<ICategoryViewModel> categories;

    private static Dictionary<long, List<ICategoryViewModel>> visibilityDictionary;
    private static IList<ICategoryViewModel> wholeCategories;
    private static IList<ICategoryViewModel> activeViewCategories;

    private List<Category> unsupportedCategories;

    private IEnumerable<Element> lastSelectedElements;
    private static IList<ICategoryViewModel> selectionCategories;

    /// <summary>
    /// Starts at -1 and is set back to -1 by Reset, so the next active-view request rebuilds its
    /// list.
    /// </summary>
    private static long LastViewId = -1;

    public CategoryProvider(Document doc)
    {
        uidoc = doc;
        InitialCategories();
    }

    public IList<ICategoryViewModel> Categories => categories;

    public List<Category> UnsupportedCategories => unsupportedCategories;

    public void Reset()
    {
        wholeCategories?.Resest();
        activeViewCategories?.Resest();
        selectionCategories?.Resest();
        categories?.Resest();

        LastViewId = -1;
    }

    public IList<ICategoryViewModel> GetCategoriesInWholeModel()
    {
        if (wholeCategories is not null)
        {
            // A cached list is reused only while it holds entries; an empty result is rebuilt on
            // every call.
            if (wholeCategories.Any()) return wholeCategories;
        }

        var collection = uidoc.GetElementCategoryGroup();

        wholeCategories = new List<ICategoryViewModel>();

        CategoryElementFlattening.Flatten(UnsupportedCategories, visibilityDictionary, collection, wholeCategories, true);

        return wholeCategories;
    }

    public IList<ICategoryViewModel> GetCategoriesInActiveView(bool isolateEnabled = false)
    {
        // With an invalid document, the previous list, possibly null, is returned unchanged.
        if (!uidoc.IsValidObject) return activeViewCategories;

        var activeView = uidoc.ActiveView;

        try
        {
            // Prefers the view from the active UI document; if that call throws, the document's
            // own active view is kept.
            activeView = uidoc.GetActiveUIDocument().GetActiveView();
        }
        catch (System.Exception ex)
        {
            Trace.LogError(ex);
        }

        if (activeViewCategories?.Any() == true)
        {
            // The cache is reused only for the same view with isolate off; with isolate on the
            // list is always rebuilt, and the new view id is recorded before rebuilding.
            if (LastViewId == activeView.Id.Value && !isolateEnabled) return activeViewCategories;
        }
        LastViewId = activeView.Id.Value;

        // Groups the supported elements visible in the view into one list per category, with keys
        // treated as equal by the category comparer.
        var collection = new FilteredElementCollector(uidoc, activeView.Id).ToElements()
            .Where(e => e.IsValidAndSupported())
            .GroupBy(e => e.Category, ElementIdEquality.CategoryComparer)
            .ToDictionary(e => e.Key, e => e.ToList());

        activeViewCategories = new List<ICategoryViewModel>();

        CategoryElementFlattening.Flatten(UnsupportedCategories, visibilityDictionary, collection, activeViewCategories, true);

        return activeViewCategories;
    }

    public IList<ICategoryViewModel> GetCategoriesOfElements(IEnumerable<Element> elements)
    {
        if (elements is null || !elements.Any()) return new List<ICategoryViewModel>();

        // The cached selection result is reused only when the previous selection still has a
        // supported element and holds the same element set as the new one under the element
        // comparer.
        if (selectionCategories != null && selectionCategories.Any() && lastSelectedElements != null)
        {
            if (lastSelectedElements.Any(e => e.IsValidAndSupported()))
            {
                if (lastSelectedElements.SetEquals(elements, ElementIdEquality.ElementComparer)) return selectionCategories;
            }
        }

        // Copied from the caller's sequence, so later changes to that sequence do not affect
        // later comparisons.
        lastSelectedElements = elements.Where(e => e.IsValid()).ToList();

        var collection = elements.Where(e => e.IsValidAndSupported()).GroupBy(e => e.Category, ElementIdEquality.CategoryComparer)
            .ToDictionary(e => e.Key, e => e.ToList());

        selectionCategories = new List<ICategoryViewModel>();
        // Replaced before flattening, so Flatten receives a new empty list through the property,
        // and unsupported categories from earlier calls are dropped.
        unsupportedCategories = new List<Category>();

        CategoryElementFlattening.Flatten(UnsupportedCategories, visibilityDictionary, collection, selectionCategories, true);

        return selectionCategories;
    }
}
