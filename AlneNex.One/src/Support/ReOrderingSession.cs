/*
 * Session state of the reordering tool and the reading of the model into its category, family,
 * type and instance tree. AppState and CategoryState2 are set up when the main window opens and
 * reset when it closes. CategorySorting reads the model elements that have a model category,
 * groups them into one CategoryCollection per category, and turns those into the tree the
 * navigators show: categories, then families, then types, then instances, each level sorted by
 * name. Every instance carries its element's parameters as ParameterInfo items.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Base;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;
using ParameterInfo = AlneNex.One.ReOrdering.Core.Models.ParameterInfo;

namespace Support;

internal static partial class AppState
{
    internal static void Initialize(UIDocument uiDocument)
    {
        ActiveUIDocument = uiDocument;
    }
}

internal static partial class CategoryState2
{
    internal static void Initialize()
    {
        CategoryCollections = new List<CategoryCollection>();
        AnnotationCategoryCollections = new List<CategoryCollection>();
        worksetIds = new List<long>();
    }

    internal static void Reset()
    {
        CategoryCollections = null;
        AnnotationCategoryCollections = null;
        worksetIds = null;
    }
}

/// <summary>
/// Settings the reordering events read.
/// </summary>
internal static class ReOrderingAppliedStatic
{
    internal static ReOrderingSettings Settings { get; } = new ReOrderingSettings();

    internal sealed class ReOrderingSettings
    {
        /// <summary>
        /// Isolation in the active view is done as a temporary hide/isolate.
        /// </summary>
        internal bool UseTemporaryIsolate { get; set; } = true;
    }
}

internal static partial class CategorySorting
{
    private static IEnumerable<View> cachedViews;

    private static List<Element> cachedElements;

    /// <summary>
    /// One collection per model category that has elements, ordered by category name. The
    /// collections are also kept in CategoryState2.
    /// </summary>
    internal static List<CategoryCollection> GetCategories(Document doc)
    {
        cachedElements = new FilteredElementCollector(doc)
            .WhereElementIsNotElementType()
            .Where(IsOrderableElement)
            .ToList();

        var collections = cachedElements
            .GroupBy(e => e.Category.Id.Value)
            .Select(g => new CategoryCollection
            {
                Id = (int)g.Key,
                Name = g.First().Category.Name,
                ListOfElements = g.ToList(),
                CatType = new List<string> { g.First().Category.CategoryType.ToString() },
                IsSystemFamily = g.All(e => e is not FamilyInstance),
            })
            .OrderBy(c => c.Name)
            .ToList();

        if (CategoryState2.CategoryCollections != null)
        {
            CategoryState2.CategoryCollections.Clear();
            CategoryState2.CategoryCollections.AddRange(collections);
        }

        return collections;
    }

    /// <summary>
    /// Builds the category → family → type → instance tree of the given collections. The document
    /// resolves each element's type.
    /// </summary>
    internal static List<InstanceCategory> GetCategoriesWithChildren(Document doc, List<CategoryCollection> collections)
    {
        var result = new List<InstanceCategory>();
        foreach (var collection in collections ?? new List<CategoryCollection>())
        {
            var category = new InstanceCategory { Name = collection.Name, Id = collection.Id, CatType = collection.CatType };
            foreach (var familyGroup in collection.ListOfElements.GroupBy(e => GetFamilyName(doc, e)).OrderBy(g => g.Key))
            {
                var family = new InstanceFamily { Name = familyGroup.Key, Parent = category };
                foreach (var typeGroup in familyGroup.GroupBy(e => e.GetTypeId().Value).OrderBy(g => GetTypeName(doc, g.First())))
                {
                    var type = new InstanceType { Name = GetTypeName(doc, typeGroup.First()), Id = typeGroup.Key, Parent = family };
                    type.Children = typeGroup
                        .Select(e => (BaseElement)CreateInstance(e, type))
                        .OrderBy(i => i.Name)
                        .ToList();
                    family.Children.Add(type);
                }

                category.Children.Add(family);
            }

            result.Add(category);
        }

        return result;
    }

    /// <summary>
    /// The views whose graphics can be overridden: plans, elevations, sections, details and 3D
    /// views that are not templates.
    /// </summary>
    internal static IEnumerable<View> GetViews(Document doc)
    {
        cachedViews ??= new FilteredElementCollector(doc)
            .OfClass(typeof(View))
            .Cast<View>()
            .Where(v => !v.IsTemplate && v.ViewType is ViewType.FloorPlan or ViewType.CeilingPlan or ViewType.EngineeringPlan
                or ViewType.AreaPlan or ViewType.Elevation or ViewType.Section or ViewType.Detail or ViewType.ThreeD)
            .ToList();
        return cachedViews;
    }

    /// <summary>
    /// Whether the active view shows a temporary hide/isolate.
    /// </summary>
    internal static bool IsElementsIsolate()
    {
        return AppState.ActiveUIDocument?.ActiveView?.IsTemporaryHideIsolateActive() ?? false;
    }

    internal static void Reset()
    {
        cachedViews = null;
        cachedElements = null;
    }

    /// <summary>
    /// The members of the group with the given id, with nested groups replaced by their members;
    /// any other element gives no members.
    /// </summary>
    internal static List<Element> GetTypesFromSpace(Document doc, ElementId groupId)
    {
        var result = new List<Element>();
        if (doc.GetElement(groupId) is not Group group) return result;
        foreach (var member in group.GetMemberIds().Select(doc.GetElement).Where(e => e != null))
        {
            if (member is Group) result.AddRange(GetTypesFromSpace(doc, member.Id));
            else result.Add(member);
        }

        return result;
    }

    /// <summary>
    /// Model elements only: annotation, view-specific and category-less elements are left out.
    /// </summary>
    private static bool IsOrderableElement(Element element)
    {
        return element.Category != null
               && element.Category.CategoryType == CategoryType.Model
               && !element.ViewSpecific
               && element is not View;
    }

    private static string GetFamilyName(Document doc, Element element)
    {
        if (element is FamilyInstance familyInstance && familyInstance.Symbol != null)
            return familyInstance.Symbol.FamilyName;
        var type = doc.GetElement(element.GetTypeId()) as ElementType;
        return string.IsNullOrEmpty(type?.FamilyName) ? element.Category.Name : type.FamilyName;
    }

    private static string GetTypeName(Document doc, Element element)
    {
        return doc.GetElement(element.GetTypeId())?.Name ?? element.Name;
    }

    /// <summary>
    /// An instance of the tree with its element's parameters. Text, integer and number parameters
    /// can take a number; ParameterInfoCollection holds those, AllParameterInfoCollection all of
    /// them.
    /// </summary>
    internal static Instance CreateInstance(Element element, InstanceType type)
    {
        var instance = new Instance { Name = element.Name, Id = element.Id.Value, Element = element, Parent = type };
        foreach (Parameter parameter in element.Parameters)
        {
            var info = new ParameterInfo
            {
                Parameter = parameter,
                Definition = parameter.Definition,
                Id = parameter.Id.Value,
                Name = parameter.Definition.Name,
                ParameterStorageType = parameter.StorageType,
                Instance = instance,
                IsReadOnly = parameter.IsReadOnly,
                EvaluateParameter = p => p.Value = p.ReadValue(),
            };
            info.Value = info.ReadValue();
            instance.AllParameterInfoCollection.Add(info);
            if (parameter.StorageType is StorageType.String or StorageType.Integer or StorageType.Double)
                instance.ParameterInfoCollection.Add(info);
        }

        return instance;
    }
}
