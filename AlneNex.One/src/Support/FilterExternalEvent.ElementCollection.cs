/*
 * The rest of FilterExternalEvent (written from its callers): how two id lists are combined, as an
 * intersection (both) or a union (either), each id once, in first-seen order; what Execute
 * collects for the Levels tab (the checked categories' elements that its filter sets let through);
 * and what GettingFilterElement reads: the rows of a rule builder of its own (not the shared
 * category row of the lists, which has no selected type, grouping or criteria), the instances of
 * a category or of a type in a 3D view, and the elements a criterion's level or plane lets through.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.LevelsFeature;
using AlneNex.One.OneFilter.LevelsFeature.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;
using CategoryRow = AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel;

namespace Support;

internal partial class FilterExternalEvent
{
    private static List<ElementId> GetIntersectionList(List<ElementId> first, List<ElementId> second) => first.Intersect(second).ToList();

    private static List<ElementId> GetUnionList(List<ElementId> first, List<ElementId> second) => first.Union(second).ToList();

    /// <summary>
    /// The ids of the checked categories' elements that pass the filter sets of the Levels tab's panel.
    /// </summary>
    private static List<ElementId> CollectElements(Document doc, List<CategoryRow> categories) =>
        CollectElements(doc, categories, FilterSetViewModel.CollectSchemes());

    /// <summary>
    /// An element passes when it passes one of the sets (all of them are alternatives); a set with
    /// And needs every condition row, with Or one of them. With no set, every element passes.
    /// </summary>
    internal static List<ElementId> CollectElements(Document doc, IEnumerable<CategoryRow> categories, List<FilterScheme> schemes) =>
        categories.OfType<CategoryViewModel>().SelectMany(category => category.Elements)
            .Where(element => schemes.Count == 0 || schemes.Any(scheme => scheme.LogicalCondition == LogicalConditions.Or
                ? scheme.FilterCriteria.Any(criterion => Passes(doc, element, criterion.Filter1) && Passes(doc, element, criterion.Filter2))
                : scheme.FilterCriteria.All(criterion => Passes(doc, element, criterion.Filter1) && Passes(doc, element, criterion.Filter2))))
            .Select(element => element.Id).ToList();

    /// <summary>
    /// Above: the element's box lies wholly at or over the chosen level's (or horizontal plane's)
    /// height; Below: wholly at or under it. A bound with no level or plane chosen lets every
    /// element through; an element without a box passes no chosen bound.
    /// </summary>
    private static bool Passes(Document doc, Element element, Filter bound)
    {
        double? height = doc.GetElement(new ElementId(bound.SelectedElementId)) switch
        {
            Level level => level.ProjectElevation,
            ReferencePlane plane => plane.BubbleEnd.Z,
            _ => null
        };
        if (height is null) return true;
        var box = element.get_BoundingBox(null);
        if (box is null) return false;
        return bound.Condition == LevelValueFilter.Above ? box.Min.Z >= height : box.Max.Z <= height;
    }

    /// <summary>
    /// The elements of the given type (in the given category) shown in the view.
    /// </summary>
    private static List<ElementId> GetSpecificTypeElement(ElementId typeId, Document doc, long categoryId, View3D view) =>
        new FilteredElementCollector(doc, view.Id).OfCategoryId(new ElementId(categoryId))
            .Where(element => element.GetTypeId() == typeId).Select(element => element.Id).ToList();

    /// <summary>
    /// The ids of the set that the criterion's level or plane lets through.
    /// </summary>
    private static List<ElementId> GetFilteredElements(ICriterionViewModel criterion, long categoryId, Document doc, List<ElementId> ids, View3D view) =>
        ids.Where(id => Passes(doc, doc.GetElement(id), criterion.Filter)).ToList();

    /// <summary>
    /// A category row of the rule builder GettingFilterElement reads. Nothing in the code base builds one yet.
    /// </summary>
    public interface ICategoryViewModel
    {
        /// <summary>The category's label; "&lt;Default&gt;" stands for the selected type's own dependents.</summary>
        string Category { get; }

        long CategoryId { get; }

        IRuleViewModel ParentViewModel { get; }

        ElementId SelectedType { get; }

        List<ICriterionViewModel> CriterionViewModels { get; }
    }

    /// <summary>
    /// One condition of a rule-builder row: the level or plane chosen from its list and the bound it sets.
    /// </summary>
    public interface ICriterionViewModel
    {
        /// <summary>-1 while no level or plane is chosen.</summary>
        int SelectedElementIndex { get; }

        Filter Filter { get; }

        IRuleViewModel ParentViewModel { get; }
    }

    /// <summary>
    /// The rule builder holding the rows: grouping 1 keeps a category's instances of the selected
    /// type only, 2 adds them; logical condition 1 intersects a criterion's result, any other unites it.
    /// </summary>
    public interface IRuleViewModel
    {
        int SelectedGroupingTypeIndex { get; }

        int SelectedLogicalConditionIndex { get; }
    }

    private static class Collector
    {
        /// <summary>
        /// The instances of the given categories shown in the view.
        /// </summary>
        internal static List<ElementId> GetInstancesOfCategory(View3D view, List<ElementId> categoryIds) =>
            new FilteredElementCollector(view.Document, view.Id).WherePasses(new ElementMulticategoryFilter(categoryIds))
                .WhereElementIsNotElementType().ToElementIds().ToList();
    }

    private static class Labels
    {
        /// <summary>
        /// The rule builder's category labels by key ("HostCategory" for the host category's); nothing
        /// in the code base fills it.
        /// </summary>
        internal static Dictionary<string, string> CategoryDictionary { get; } = new Dictionary<string, string>();
    }
}
