/*
 * The rest of FamilyTypeManager: turns element types into FamilyTypeInfo rows with one shared
 * category entry per category name, records each type's placed instances, marks rows from the
 * selection or the active view, and lists the category ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
	internal partial class FamilyTypeManager
	{
		/// <summary>
		/// Category entries by name, shared by the three build passes so that a category gets one
		/// id from the running index.
		/// </summary>
		private readonly Dictionary<string, CategoryInfo> _categories = new Dictionary<string, CategoryInfo>();

		/// <summary>
		/// One row per type, in the order given. A category seen for the first time takes the
		/// current index as its id and moves the index on. The row's instance ids are the placed
		/// elements of that type; in workset mode the workset scan records them instead.
		/// </summary>
		private void BuildListForType<T>(List<FamilyTypeInfo> lstOfFamilyType, List<T> types, ref int categoryIndex) where T : ElementType
		{
			if (types.Count == 0) return;
			var instancesByType = new FilteredElementCollector(types[0].Document).WhereElementIsNotElementType()
				.GroupBy(e => e.GetTypeId().Value).ToDictionary(g => g.Key, g => g.Select(e => e.Id.Value).ToList());
			foreach (var type in types)
			{
				var family = (type as FamilySymbol)?.Family;
				var info = family != null
					? new FamilyTypeInfo(family.Name, family.Id.Value)
					: new FamilyTypeInfo(string.IsNullOrEmpty(type.FamilyName) ? type.Name : type.FamilyName, type.Id.Value);
				info.TypeName = type.Name;
				info.ElementID = type.Id.Value;
				info.UniqueID = type.UniqueId;
				Category category = type.Category ?? family?.FamilyCategory;
				string categoryName = category == null ? "" : GetParentCategory(category);
				if (!_categories.TryGetValue(categoryName, out var categoryInfo))
				{
					categoryInfo = new CategoryInfo(categoryIndex++, categoryName, family == null && !(type is GroupType) && !(type is AssemblyType), type is GroupType);
					categoryInfo.IsAssemblyCategory = type is AssemblyType;
					_categories[categoryName] = categoryInfo;
				}
				info.Category = categoryInfo;
				if (category != null && Enum.TryParse(category.CategoryType.ToString(), out FRCategoryTypes categoryType))
					info.FamilyCategoryType = categoryType;
				if (!_isWorkSet && instancesByType.TryGetValue(type.Id.Value, out var instanceIds))
					info.ElementsIds = instanceIds;
				lstOfFamilyType.Add(info);
			}
		}

		/// <summary>
		/// Workset mode: the rows are the model types that have placed instances, since worksets
		/// are assigned to instances.
		/// </summary>
		private void ApplyWorksetSelection(Document doc, List<FamilyTypeInfo> result, int categoryIndex)
		{
			var types = new FilteredElementCollector(doc).WhereElementIsNotElementType()
				.Where(e => e.Category != null && e.Category.CategoryType == CategoryType.Model)
				.Select(e => e.GetTypeId().Value).Distinct()
				.Select(id => doc.GetElement(new ElementId(id))).OfType<ElementType>().ToList();
			BuildListForType(result, types, ref categoryIndex);
		}

		private void ApplyActiveViewCategories(Document doc, List<FamilyTypeInfo> result, int categoryIndex)
		{
			GetCategoriesInActiveView(result);
		}

		/// <summary>
		/// Marks the row of the element's type: in the active view pass as in the view, in the
		/// selection pass as selected, and records the element among the row's marked instances.
		/// </summary>
		private void GetElementCategoryData(Dictionary<long, FamilyTypeInfo> lookupTable, ElementId id, bool isActiveView)
		{
			var element = _doc.GetElement(id);
			if (element == null || !lookupTable.TryGetValue(element.GetTypeId().Value, out var info)) return;
			if (isActiveView) info.IsInActiveView = true;
			else info.IsSelected = true;
			info.SelectedElements.Add(id.Value);
		}

		private static List<long> GetBuiltInCategoryIds()
			=> Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Where(c => c != BuiltInCategory.INVALID).Select(c => (long)c).ToList();

		/// <summary>
		/// Categories this manager collects beyond the family categories: model groups and
		/// assemblies.
		/// </summary>
		private static List<long> GetAdditionalCategoryIds()
			=> new List<long> { (long)BuiltInCategory.OST_IOSModelGroups, (long)BuiltInCategory.OST_Assemblies };
	}
}
