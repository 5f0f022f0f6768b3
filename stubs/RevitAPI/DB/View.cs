// Revit API stand-in (host program): a view: what it hides, isolates and overrides, kept in memory.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        private readonly HashSet<ElementId> hidden = new HashSet<ElementId>();
        private readonly HashSet<ElementId> hiddenCategories = new HashSet<ElementId>();
        private readonly Dictionary<ElementId, OverrideGraphicSettings> elementOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private readonly Dictionary<ElementId, OverrideGraphicSettings> categoryOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private readonly List<ElementId> filters = new List<ElementId>();
        private readonly Dictionary<ElementId, bool> filterVisibility = new Dictionary<ElementId, bool>();
        private readonly Dictionary<ElementId, OverrideGraphicSettings> filterOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private HashSet<ElementId> temporaryIsolated;
        private HashSet<ElementId> temporaryHidden;
        private HashSet<ElementId> temporaryHiddenCategories;
        private HashSet<ElementId> temporaryIsolatedCategories;

        public View() { }
        public View(ViewType viewType) { ViewType = viewType; }

        public ViewType ViewType { get; set; } = ViewType.FloorPlan;
        public bool IsTemplate { get; set; }
        public bool CanBePrinted { get; set; } = true;
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public int Scale { get; set; } = 100;
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.HLR;
        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Architectural;
        public string Title => ViewType + ": " + Name;
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; }
        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ();
        private ViewCropRegionShapeManager cropRegionShapeManager;
        public ViewCropRegionShapeManager GetCropRegionShapeManager() => cropRegionShapeManager ??= new ViewCropRegionShapeManager();
        public BoundingBoxUV Outline { get; set; } = new BoundingBoxUV(0, 0, 1, 1);
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public Level GenLevel { get; set; }
        public SketchPlane SketchPlane { get; set; }
        public bool AreGraphicsOverridesAllowed() => !IsTemplate || true;
        public bool CanUseTemporaryVisibilityModes() => !IsTemplate && ViewType != ViewType.DrawingSheet && ViewType != ViewType.Schedule;
        public bool IsAssemblyView => false;
        public ElementId GetPrimaryViewId() => PrimaryViewId;
        public ElementId PrimaryViewId { get; set; } = ElementId.InvalidElementId;
        public ICollection<ElementId> GetDependentViewIds() => Document?.AllElements.OfType<View>().Where(v => v.PrimaryViewId == Id).Select(v => v.Id).ToList() ?? new List<ElementId>();
        public bool IsViewValidForTemplateCreation() => !IsTemplate;
        public bool IsValidViewTemplate(ElementId templateId) => Document?.GetElement(templateId) is View v && v.IsTemplate;
        public IList<ElementId> GetTemplateParameterIds() => new List<ElementId>();
        public ICollection<ElementId> GetNonControlledTemplateParameterIds() => new List<ElementId>();
        public void SetNonControlledTemplateParameterIds(ICollection<ElementId> newSet) { }
        public void ApplyViewTemplateParameters(View otherView) { }
        public View CreateViewTemplate()
        {
            var copy = (View)CloneElement();
            copy.IsTemplate = true;
            copy.Name = Name + " Template";
            return Document.Add(copy);
        }

        // Duplication
        public bool CanViewBeDuplicated(ViewDuplicateOption duplicateOption) => !IsTemplate && ViewType != ViewType.DrawingSheet && ViewType != ViewType.ProjectBrowser && ViewType != ViewType.SystemBrowser
            && (duplicateOption != ViewDuplicateOption.AsDependent || PrimaryViewId == ElementId.InvalidElementId && ViewType != ViewType.Legend && ViewType != ViewType.DraftingView);

        public ElementId Duplicate(ViewDuplicateOption duplicateOption)
        {
            if (!CanViewBeDuplicated(duplicateOption)) throw new Exceptions.InvalidOperationException("The view cannot be duplicated.");
            var copy = (View)CloneElement();
            if (copy.get_Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER) != null) copy.AddParameter(new Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER, StorageType.String, string.Empty));
            copy.Name = UniqueCopyName(duplicateOption == ViewDuplicateOption.AsDependent ? "Dependent on " + Name : Name + " Copy 1");
            if (duplicateOption == ViewDuplicateOption.AsDependent) copy.PrimaryViewId = Id;
            Document.Add(copy);
            if (duplicateOption == ViewDuplicateOption.WithDetailing)
                foreach (var e in Document.AllElements.Where(e => e.OwnerViewId == Id && !(e is View)).ToList())
                {
                    var detail = e.CloneElement();
                    detail.OwnerViewId = copy.Id;
                    Document.Add(detail);
                }
            return copy.Id;
        }

        private string UniqueCopyName(string name)
        {
            var names = new HashSet<string>(Document.AllElements.OfType<View>().Select(v => v.Name));
            if (!names.Contains(name)) return name;
            var stem = name.EndsWith(" Copy 1") ? name.Substring(0, name.Length - 7) : name;
            for (int i = 1; ; i++) if (!names.Contains(stem + " Copy " + i)) return stem + " Copy " + i;
        }

        // Hiding
        public void HideElements(ICollection<ElementId> elementIds)
        {
            foreach (var id in elementIds)
                if (Document?.GetElement(id) is Element e && !e.CanBeHidden(this)) throw new Exceptions.ArgumentException("One of the elements cannot be hidden in the view.");
            foreach (var id in elementIds) hidden.Add(id);
        }
        public void UnhideElements(ICollection<ElementId> elementIds) { foreach (var id in elementIds) hidden.Remove(id); }
        public bool IsElementHidden(ElementId id) => hidden.Contains(id);
        public bool CanCategoryBeHidden(ElementId categoryId) => Category.GetCategory(Document, categoryId) is Category c && c.CategoryType != CategoryType.Internal;
        public bool CanCategoryBeHiddenTemporary(ElementId categoryId) => CanCategoryBeHidden(categoryId);
        public bool GetCategoryHidden(ElementId categoryId) => hiddenCategories.Contains(categoryId);
        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            if (!CanCategoryBeHidden(categoryId)) throw new Exceptions.ArgumentException("The category cannot be hidden in the view.");
            if (hide) hiddenCategories.Add(categoryId); else hiddenCategories.Remove(categoryId);
        }
        public bool GetVisibility(Category category) => !hiddenCategories.Contains(category.Id);
        public void SetVisibility(Category category, bool visible) => SetCategoryHidden(category.Id, !visible);

        /// <summary>Whether the element shows in the view: not hidden, its category not hidden, not out of a temporary isolation.</summary>
        public bool IsElementVisible(Element e)
        {
            if (hidden.Contains(e.Id)) return false;
            if (e.Category != null && hiddenCategories.Contains(e.Category.Id)) return false;
            return IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, e.Id);
        }

        // Temporary hide/isolate
        public bool IsTemporaryHideIsolateActive() => temporaryIsolated != null || temporaryHidden != null || temporaryHiddenCategories != null || temporaryIsolatedCategories != null;
        public bool IsInTemporaryViewMode(TemporaryViewMode mode) => mode == TemporaryViewMode.TemporaryHideIsolate && IsTemporaryHideIsolateActive();
        public void IsolateElementsTemporary(ICollection<ElementId> elementIds) { temporaryIsolated = new HashSet<ElementId>(elementIds); }
        public void IsolateElementTemporary(ElementId elementId) => IsolateElementsTemporary(new List<ElementId> { elementId });
        public void HideElementsTemporary(ICollection<ElementId> elementIds) { (temporaryHidden ??= new HashSet<ElementId>()).UnionWith(elementIds); }
        public void HideElementTemporary(ElementId elementId) => HideElementsTemporary(new List<ElementId> { elementId });
        public void HideCategoriesTemporary(ICollection<ElementId> categoryIds) { (temporaryHiddenCategories ??= new HashSet<ElementId>()).UnionWith(categoryIds); }
        public void HideCategoryTemporary(ElementId categoryId) => HideCategoriesTemporary(new List<ElementId> { categoryId });
        public void IsolateCategoriesTemporary(ICollection<ElementId> categoryIds) { temporaryIsolatedCategories = new HashSet<ElementId>(categoryIds); }
        public void IsolateCategoryTemporary(ElementId categoryId) => IsolateCategoriesTemporary(new List<ElementId> { categoryId });
        public void DisableTemporaryViewMode(TemporaryViewMode mode)
        {
            if (mode != TemporaryViewMode.TemporaryHideIsolate) return;
            temporaryIsolated = temporaryHidden = temporaryHiddenCategories = temporaryIsolatedCategories = null;
        }
        public void ConvertTemporaryHideIsolateToPermanent()
        {
            if (Document != null)
                foreach (var e in Document.AllElements.Where(e => !(e is ElementType) && !IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, e.Id)))
                    hidden.Add(e.Id);
            DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
        }
        public bool IsElementVisibleInTemporaryViewMode(TemporaryViewMode mode, ElementId elementId)
        {
            if (mode != TemporaryViewMode.TemporaryHideIsolate) return true;
            var categoryId = Document?.GetElement(elementId)?.Category?.Id;
            if (temporaryIsolated != null && !temporaryIsolated.Contains(elementId)) return false;
            if (temporaryHidden != null && temporaryHidden.Contains(elementId)) return false;
            if (categoryId != null && temporaryHiddenCategories != null && temporaryHiddenCategories.Contains(categoryId)) return false;
            if (temporaryIsolatedCategories != null && (categoryId == null || !temporaryIsolatedCategories.Contains(categoryId))) return false;
            return true;
        }
        public TemporaryViewModes TemporaryViewModes => new TemporaryViewModes(this);

        // Overrides and filters
        public OverrideGraphicSettings GetElementOverrides(ElementId elementId) => elementOverrides.TryGetValue(elementId, out var o) ? o : new OverrideGraphicSettings();
        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings) { elementOverrides[elementId] = overrideGraphicSettings; }
        public OverrideGraphicSettings GetCategoryOverrides(ElementId categoryId) => categoryOverrides.TryGetValue(categoryId, out var o) ? o : new OverrideGraphicSettings();
        public void SetCategoryOverrides(ElementId categoryId, OverrideGraphicSettings overrideGraphicSettings) { categoryOverrides[categoryId] = overrideGraphicSettings; }
        public ICollection<ElementId> GetFilters() => filters.ToList();
        public void AddFilter(ElementId filterElementId) { if (!filters.Contains(filterElementId)) filters.Add(filterElementId); }
        public void RemoveFilter(ElementId filterElementId) { filters.Remove(filterElementId); filterVisibility.Remove(filterElementId); filterOverrides.Remove(filterElementId); }
        public bool IsFilterApplied(ElementId filterElementId) => filters.Contains(filterElementId);
        public bool GetFilterVisibility(ElementId filterElementId) => !filterVisibility.TryGetValue(filterElementId, out var v) || v;
        public void SetFilterVisibility(ElementId filterElementId, bool visibility) { AddFilter(filterElementId); filterVisibility[filterElementId] = visibility; }
        public OverrideGraphicSettings GetFilterOverrides(ElementId filterElementId) => filterOverrides.TryGetValue(filterElementId, out var o) ? o : new OverrideGraphicSettings();
        public void SetFilterOverrides(ElementId filterElementId, OverrideGraphicSettings settings) { AddFilter(filterElementId); filterOverrides[filterElementId] = settings; }
        public bool IsFilterEnabled(ElementId filterElementId) => filters.Contains(filterElementId);
        public void SetIsFilterEnabled(ElementId filterElementId, bool enable) { if (enable) AddFilter(filterElementId); }

        private readonly Dictionary<ElementId, RevitLinkGraphicsSettings> linkOverrides = new Dictionary<ElementId, RevitLinkGraphicsSettings>();
        public RevitLinkGraphicsSettings GetLinkOverrides(ElementId linkId) => linkOverrides.TryGetValue(linkId, out var s) ? s : new RevitLinkGraphicsSettings();
        public void SetLinkOverrides(ElementId linkId, RevitLinkGraphicsSettings settings) { linkOverrides[linkId] = settings; }
        public void RemoveLinkOverrides(ElementId linkId) { linkOverrides.Remove(linkId); }
        public IList<TransformWithBoundary> GetModelToProjectionTransforms() => new List<TransformWithBoundary> { new TransformWithBoundary(Transform.Identity) };

        public IList<ElementId> GetPlacementsOnSheets() => new List<ElementId>();
        internal override bool DependsOn(Element element) => element is View v && PrimaryViewId == v.Id;
    }
}
