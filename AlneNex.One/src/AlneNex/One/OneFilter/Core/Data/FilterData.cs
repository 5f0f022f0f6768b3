/*
 * The Filter tab's data layer (written from its callers: the filter control and its progress
 * windows): the document's category rows (Utils.InitMarkShareParameter, through the category
 * provider the colour tab uses), the element trees built for the checked categories
 * (Utils.CollectElementsIfCategories: category, type, element), and the shared lists they are kept in.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.OneFilter.ViewModels;
using Support;
using ProgressViewModel = AlneNex.One.OneFilter.ViewModels.ProgressViewModel;

namespace AlneNex.One.OneFilter
{
    public static class Constant
    {
        public static List<CategoryCollection> SelectedTreeForSetting { get; set; } = new();

        public static List<CustomItem> SelectedTreeForNameView { get; set; } = new();

        public static List<CustomItem> OriginalTreeForNameView { get; set; } = new();
    }

    public static class Categories
    {
        public static List<CategoryCollection> GetCategoryCollections() => Constant.SelectedTreeForSetting;

        public static List<CustomItem> GetCustomItems() =>
            GetCategoryCollections().Where(c => c.CateAsCustomItem != null).Select(c => c.CateAsCustomItem).ToList();
    }

    public static class Utils
    {
        public static string AppContext => OneFilter.Core.Config.Application.Name;

        public static List<CategoryCollection> ListCategoryFilter { get; set; }

        /// <summary>
        /// One row per model category that has elements in the document, with its discipline tags.
        /// </summary>
        public static List<CategoryCollection> InitMarkShareParameter(Document doc)
        {
            var provider = new CategoryProvider(doc);
            provider.Reset();
            return provider.GetCategoriesInWholeModel().Cast<CategoryViewModel>()
                .Select(row => new CategoryCollection { Id = row.CategoryId, Name = row.Name, CatType = row.CategoryType, ListOfElements = row.Elements.ToList() })
                .ToList();
        }

        public static List<CustomItem> CollectElementsIfCategories(Document doc, List<CategoryCollection> categories, ProgressViewModel progress)
        {
            var items = new List<CustomItem>();
            progress?.SetCategory(categories.Count);
            foreach (var category in categories)
            {
                if (progress?.IsCancelled == true)
                {
                    break;
                }
                var node = new CustomItem { Name = category.Name, CategoryName = category.Name, IsCate = true, Id = new ElementId(category.Id) };
                var groups = category.ListOfElements.GroupBy(e => e.GetTypeId()).ToList();
                progress?.SetType(groups.Count);
                foreach (var group in groups)
                {
                    var type = doc.GetElement(group.Key);
                    var typeNode = new CustomItem
                    {
                        Name = type?.Name ?? group.First().Name, CategoryName = category.Name, IsType = true, ParentItem = node,
                        TypeElement = type ?? group.First(), InstanceCount = group.Count(),
                        FamilyName = (type as ElementType)?.FamilyName, FamilyAndTypeName = $"{(type as ElementType)?.FamilyName}: {type?.Name}"
                    };
                    foreach (var element in group)
                    {
                        var leaf = new CustomItem { Name = element.Name, CategoryName = category.Name, TypeElement = element, ParentItem = typeNode, FamilyAndTypeName = typeNode.FamilyAndTypeName };
                        AddParameters(leaf, element, ParameterFilterTypes.Instance);
                        typeNode.Children.Add(leaf);
                    }
                    if (type != null)
                    {
                        AddParameters(typeNode, type, ParameterFilterTypes.Type);
                    }
                    node.Children.Add(typeNode);
                    progress?.UpdateType();
                }
                items.Add(node);
                progress?.TrackProgress((int)(100.0 * (items.Count) / categories.Count));
            }
            return items;
        }

        private static void AddParameters(CustomItem item, Element element, ParameterFilterTypes kind)
        {
            foreach (Parameter parameter in element.Parameters)
            {
                bool isNumber = parameter.StorageType is StorageType.Double or StorageType.Integer;
                double number = parameter.StorageType == StorageType.Double ? parameter.AsDouble() : parameter.AsInteger();
                var info = new ParameterInfo
                {
                    Name = parameter.Definition.Name, HasValue = parameter.HasValue, ParameterStorageType = parameter.StorageType, ParameterFilterType = kind,
                    NumericValue = isNumber ? number : 0, FilterType = isNumber ? FilterTypes.NumberFilter : FilterTypes.StringFilter,
                    Value = isNumber ? number.ToString(CultureInfo.InvariantCulture) : parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString()
                };
                if (!item.ParameterInfoCollection.TryGetValue(info.Name, out var infos))
                {
                    item.ParameterInfoCollection[info.Name] = infos = new List<ParameterInfo>();
                }
                infos.Add(info);
            }
        }

        public static void CopyList(List<CustomItem> target, IEnumerable<CustomItem> items)
        {
            target.Clear();
            target.AddRange(items);
        }

        /// <summary>
        /// Hangs a category's element tree under its row.
        /// </summary>
        public static void AddChildren(CategoryCollection category, CustomItem item)
        {
            category.CateAsCustomItem = item;
            category.IsProcessed = true;
        }

        public static void SetTextBlock(System.Windows.Controls.Label label, string text) => label.Content = text;
    }
}
