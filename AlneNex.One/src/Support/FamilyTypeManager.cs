/*
 * Builds a cached, sorted list of FamilyTypeInfo entries from the document's family symbols, model
 * group types and assembly types, then marks those entries against the user's selection or the
 * active view. GetAllFamilyTypes collects the types, but only when not in workset mode. It runs
 * them through the three Build methods, which share one running category index, applies either
 * workset or active-view marking, and caches the sorted result in _allFamilyTypes.
 * GetSelectedForWorset and the list-less GetCategoriesInActiveView read _allFamilyTypes directly,
 * so GetAllFamilyTypes or ChangeList must run first. Both selection methods store the selection
 * they read in PrevSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using AlneNex.One.FamilyReviser.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using ElementId = Autodesk.Revit.DB.ElementId;

namespace Support
{
	/// <summary>
	/// Main model class for the Filter Explorer feature.
	/// Handles data retrieval and filtering for family instances and types.
	/// Abstracts access to Revit document and visible family instances based on various criteria.
	/// </summary>
	internal partial class FamilyTypeManager
	{
		private readonly Document _doc;
		private readonly UIDocument _uidoc;
		/// <summary>
		/// Set only by the UIDocument constructor; it decides in GetAllFamilyTypes whether types
		/// are collected at all and whether workset or active-view marking is applied.
		/// </summary>
		private readonly bool _isWorkSet;
		#region Fields

		/// <summary>
		/// Null until GetAllFamilyTypes fills it; ChangeList replaces it outright, and later
		/// GetAllFamilyTypes calls return copies of whatever it holds.
		/// </summary>
		private IList<FamilyTypeInfo> _allFamilyTypes;
		/// <summary>
		/// Returned by GetParentCategory for annotation categories; only the UIDocument constructor
		/// assigns it, so with the parameterless constructor it stays null.
		/// </summary>
		private readonly string _cashedCategoryName;
		private IList<ElementId> _prevSelections;

		#endregion

		/// <summary>
		/// Initializes a new instance of the FamilyTypeManager class with the specified document.
		/// </summary>
        /// <param name="uidoc">The UI document containing the family instances to analyze</param>
        /// <param name="forWorkset">if set to <c>true</c> [for workset].</param>
        public FamilyTypeManager(UIDocument uidoc, bool forWorkset)
		{
            _doc = uidoc.Document;
            _uidoc = uidoc;
            _isWorkSet = forWorkset;
            PrevSelection = new List<ElementId>() ;
			_cashedCategoryName = LangDictFR.Annotation;
		}
		/// <summary>
		/// Leaves _doc, _uidoc and the cache unset, so every method that reads the document, the
		/// selection or the active view needs the other constructor.
		/// </summary>
		public FamilyTypeManager()
		{
			PrevSelection = new List<ElementId>();
		}

		public IList<ElementId> PrevSelection { get=> _prevSelections; set=>_prevSelections=value; }
        #region Get Data Methods

        /// <summary>
        /// Returns all family types in the document, including those hidden by filters.
        /// Optionally retrieves only editable family types.
        /// Aggregates family symbols, group types, and assemblies into a unified list.
        /// </summary>
        /// <param name="isEditableOnly">If true, only editable family types are returned</param>
        /// <returns>Sorted list of FamilyTypeInfo for all family types</returns>
        public List<FamilyTypeInfo> GetAllFamilyTypes(bool isEditableOnly = false)
        {
            // Return cached result if available
            if (_allFamilyTypes != null)
                return _allFamilyTypes.ToList();

            // The lists start empty so that in workset mode the three build calls add nothing and
            // the marking step receives an empty result.
            var result = new List<FamilyTypeInfo>();

            var allSymbols = new List<FamilySymbol>();
            var groupTypes = new List<GroupType>();
            var assemblies = new List<AssemblyType>();

            // Get all family symbols, group types, and assemblies in the document
            if (!_isWorkSet)
            {
                allSymbols = GetFamiliesInDocument(_doc, isEditableOnly);
                groupTypes = GetModelGroupsInDocument(_doc);
                assemblies = GetAssembliesInDocument(_doc);
            }
            // The index comes back from the symbol pass and is passed by ref through the group and
            // assembly passes, so it keeps counting across all three kinds instead of restarting
            // for each kind.
            var categoryIndex = BuildFamilyTypeInfoList(result, allSymbols);
            BuildGroupTypeInfoList(result, groupTypes, ref categoryIndex);
            BuildAssemblyTypeInfoList(result, assemblies, ref categoryIndex);

            if (_isWorkSet)
            {
                ApplyWorksetSelection(_doc, result, categoryIndex);
            }
            else
            {
                ApplyActiveViewCategories(_doc, result, categoryIndex);
            }

            //Finalize Setup
            FamilyTypeInfo.ClearFamilyCache();

            // Order by family name, type name, and element ID for consistent presentation
            result = result.OrderBy(f => f.FamilyInfo.Name)
                           .ThenBy(f => f.TypeName)
                           .ThenBy(f => f.ElementID)
                           .ToList();

            // Once stored, the cache makes isEditableOnly take effect only on the call that first
            // fills it.
            _allFamilyTypes = result;
            return result;
        }

		/// <summary>
		/// Builds FamilyTypeInfo objects from family symbols (types).
		/// Updates the category index tracker as she processes types to maintain grouping consistency.
		/// </summary>
		/// <param name="lstOfFamilyType">List to add FamilyTypeInfo objects to</param>
		/// <param name="lstOfFamilySymbol">Family symbols to process</param>
		/// <returns>Current category index after processing</returns>
		public int BuildFamilyTypeInfoList(List<FamilyTypeInfo> lstOfFamilyType, List<FamilySymbol> lstOfFamilySymbol)
		{
			// Each call restarts the counter at 2, so this must be the first of the three build
			// calls in a run.
			int categoryIndex = 2;
			BuildListForType(lstOfFamilyType, lstOfFamilySymbol, ref categoryIndex);
			return categoryIndex;
		}

		/// <summary>
		/// Builds FamilyTypeInfo objects from group types.
		/// Updates the category index tracker as she processes group types to maintain grouping consistency.
		/// </summary>
		/// <param name="lstOfFamilyType">List to add FamilyTypeInfo objects to</param>
		/// <param name="lstOfGroupType">Group types to process</param>
		/// <param name="categoryIndex">Current category index (updated by reference)</param>
		public void BuildGroupTypeInfoList(List<FamilyTypeInfo> lstOfFamilyType, List<GroupType> lstOfGroupType, ref int categoryIndex)
		{
			BuildListForType(lstOfFamilyType, lstOfGroupType, ref categoryIndex);
		}

		/// <summary>
		/// Builds FamilyTypeInfo objects from assembly types.
		/// Updates the category index tracker as she processes assemblies to maintain grouping consistency.
		/// </summary>
		/// <param name="lstOfFamilyType">List to add FamilyTypeInfo objects to</param>
		/// <param name="types">Assembly types to process</param>
		/// <param name="categoryIndex">Current category index (updated by reference)</param>
		public void BuildAssemblyTypeInfoList(List<FamilyTypeInfo> lstOfFamilyType, List<AssemblyType> types, ref int categoryIndex)
		{
			BuildListForType(lstOfFamilyType, types, ref categoryIndex);
		}

		/// <summary>
		/// Replaces the current family type list with a new modified list.
		/// Allows external mutation of the FamilyTypeInfo collection (e.g. after category rename/merge).
		/// </summary>
		/// <param name="modifiedList">Replacement list of family types</param>
		public void ChangeList(List<FamilyTypeInfo> modifiedList) => _allFamilyTypes = modifiedList;

		/// <summary>
		/// Gets all family symbols in the document, optionally only those whose family is editable.
		/// </summary>
		/// <param name="doc">Document to search</param>
		/// <param name="isEditableOnly">If true, only editable family symbols are returned</param>
		/// <returns>List of family symbols in the document</returns>
		public List<FamilySymbol> GetFamiliesInDocument(Document doc, bool isEditableOnly = false)
		{
			if (isEditableOnly)
			{
				// The editable-only branch filters solely on the family being present and
				// editable, and skips the name checks that the other branch applies.
				return new FilteredElementCollector(doc)
							 .OfClass(typeof(FamilySymbol))
							 .Cast<FamilySymbol>()
							 .Where(x => x.Family != null && x.Family.IsEditable)
							 .ToList();
			}
            // Drops symbols whose name is null or empty or contains "PreviousSelection"; family
            // editability is not checked here.
            return new FilteredElementCollector(doc)
                         .OfClass(typeof(FamilySymbol))
                         .Cast<FamilySymbol>()
                         .Where(x => !string.IsNullOrEmpty(x.Name))
                         .Where(x => !x.Name.Contains("PreviousSelection"))
                         .ToList();
        }

		/// <summary>
		/// Gets all model group types in the document.
		/// </summary>
		/// <returns>List of model group types</returns>
		public List<GroupType> GetModelGroupsInDocument(Document doc) => new FilteredElementCollector(doc)
					 .OfClass(typeof(GroupType))
					 .Cast<GroupType>()
					 .Where(x => x.Category.Id.Value == (long)BuiltInCategory.OST_IOSModelGroups)
					 .Where(x => x.IsValidObject && x.CanBeCopied && x.CanBeDeleted)
					 .ToList();

		/// <summary>
		/// Gets all assembly types in the document.
		/// </summary>
		/// <returns>List of assembly types</returns>
		public List<AssemblyType> GetAssembliesInDocument(Document doc) => new FilteredElementCollector(doc)
					 .OfClass(typeof(AssemblyType))
					 .Cast<AssemblyType>()
					 .Where(x => x.Category.Id.Value == (long)BuiltInCategory.OST_Assemblies)
					 .Where(x => x.IsValidObject)
					 .ToList();

        /// <summary>
        /// Gets the top-level category name for a given category.
        /// Special handling for annotation categories and subcategories.
        /// </summary>
        /// <param name="currentCategory">Category to get parent for</param>
		public string GetParentCategory(Category currentCategory)
        {
            // Annotation categories return the cached name
            if (currentCategory.CategoryType == CategoryType.Annotation)
                return _cashedCategoryName;

            // Check if this is a top-level category
            if (currentCategory.Parent is null)
                return currentCategory.Name;

            // Recursively walk up to the top-level category
            return GetParentCategory(currentCategory.Parent);
        }
		/// <summary>
		/// Returns the list of category IDs.
		/// </summary>
		/// <returns>List of category IDs</returns>
		public static List<long> GetCategories()
		{
            // The built-in ids come first and the additional ids are appended to the same list, so
            // callers get both sets in that order.
            var lngCategories = GetBuiltInCategoryIds();
            lngCategories.AddRange(GetAdditionalCategoryIds());
            return lngCategories;
		}


        /// <summary>
        /// Marks the family types of the currently selected elements.
        /// </summary>
        /// <param name="familyTypes">List of all available family types</param>
        public void GetSelectedFamiliesinView(List<FamilyTypeInfo> familyTypes)
        {
            // Only the current selection is read here; PrevSelection is overwritten with it at the
            // end and is never consulted.
            var selectedElements = _uidoc.Selection.GetElementIds();

            // Reset hidden status before evaluation
            familyTypes.ForEach(x => x.IsSelected = false);

            // Create lookup table keyed by each family type's lookup key
            var lookupTable = familyTypes
                .GroupBy(x => x.ElementID)
                .ToDictionary(y => y.Key, y => y.First());

            // The false argument marks this as the selection pass; the active-view overload makes
            // the same call with true.
            foreach (var id in selectedElements)
            {
                GetElementCategoryData(lookupTable, id, false);
            }
            // Cache selection
            PrevSelection = selectedElements.ToList();
        }

        /// <summary>
        /// Marks family types that have instances in the current selection and caches that selection.
        /// </summary>
		public void GetSelectedForWorset()
		{
			// Ids are compared by their long Value, because the entries store InstanceIds as
			// numbers.
			var selectedElements = _uidoc.Selection.GetElementIds().ToList();
			var selectedTypeIds = selectedElements.Select(elId => elId.Value).ToList();

			_allFamilyTypes.ToList().ForEach(x => x.IsSelected = false);
			// A HashSet gives constant-time membership tests while every entry's instance ids are
			// scanned against the selection.
			var buildIn = new HashSet<long>(selectedTypeIds);
			foreach (var destFamilyType in _allFamilyTypes)
			{
				// Each entry gets a fresh set holding only its selected instances. For example,
				// InstanceIds {10, 11, 12} with selection {11, 40} gives CategoryList {11}, and
				// IsHidden becomes true.
				var dest = new HashSet<long>();
				foreach (var categoryId in destFamilyType.ElementsIds.Where(buildIn.Contains))
				{
					dest.Add(categoryId);
				}
				destFamilyType.SelectedElements = dest;
				destFamilyType.IsSelected = (destFamilyType.SelectedElements.Count > 0);
			}
			PrevSelection = selectedElements;
		}

		/// <summary>
		/// Gets categories of elements visible in the active view.
		/// </summary>
		/// <param name="isolateEnabled">If true, only isolated elements are considered</param>
		public void GetCategoriesInActiveView(bool isolateEnabled = false)
		{
			// Skip if active view isn't valid
			if (_doc.ActiveView == null)
				return;

			// The using declaration disposes the view-scoped collector when the method returns.
			var actView = _uidoc.ActiveView;
			using var categoriesInView = new FilteredElementCollector(_doc, actView.Id);
			// Keeps only elements that have a category and pass CategoryExcludedFromSelection,
			// reduced to their numeric ids.
			var validElementIds = categoriesInView
	.WhereElementIsNotElementType()
	.Where(x => x.Category != null && x.GetTypeId() != ElementId.InvalidElementId)
	.Select(x => x.Id.Value)
	.ToList();

			// Get all family types and update their category data
			foreach (var destFamilyType in _allFamilyTypes)
			{
				// CategoryList is replaced for every entry. An entry whose list stays empty keeps
				// whatever IsObsolete value it already had, because this overload never sets the
				// flag to false.
				destFamilyType.SelectedElements = new HashSet<long>(destFamilyType.ElementsIds.Where(id => validElementIds.Contains(id)));
				if (destFamilyType.SelectedElements.Count > 0)
					destFamilyType.IsInActiveView = true;
			}
		}
		/// <summary>
		/// Gets categories of elements visible in the active view.
		/// </summary>
		/// <param name="familyTypes">List of all available family types</param>
		public void GetCategoriesInActiveView(List<FamilyTypeInfo> familyTypes)
		{
			// Skip if active view isn't valid
			if (_doc.ActiveView == null)
				return;

			var actView = _uidoc.ActiveView;
			// Unlike the other overload, every entry is reset to false before the view is scanned,
			// so only entries matched in this pass can end up set.
			familyTypes.ForEach(x => x.IsInActiveView = false);
			// GroupBy followed by First keeps one entry for each LookupKey, so duplicate keys
			// cannot make ToDictionary throw; the later duplicates are simply never matched.
			var lookupTable = familyTypes
		.GroupBy(x => x.ElementID)
		.ToDictionary(y => y.Key, y => y.First());
			using var categoriesInView = new FilteredElementCollector(_doc, actView.Id);
			var ids = categoriesInView
	.WhereElementIsNotElementType()
	.Where(x => x.Category != null && x.GetTypeId() != ElementId.InvalidElementId)
	.Select(x => x.Id)
	.ToList();
			foreach (var id in ids)
			{
				// The true argument marks this as the active-view pass, unlike the selection pass
				// in GetSelectedFamiliesinView.
				GetElementCategoryData(lookupTable, id, true);
			}
		}

        #endregion
    }
}
