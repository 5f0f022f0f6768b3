// Revit API stand-in (host program): a sheet (or placeholder sheet) with its number, name and placed views.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSheet : View
    {
        public ViewSheet() : base(ViewType.DrawingSheet) { }

        public string SheetNumber
        {
            get => get_Parameter(BuiltInParameter.SHEET_NUMBER)?.AsString() ?? string.Empty;
            set => SetOrAdd(BuiltInParameter.SHEET_NUMBER, value);
        }
        public override string Name
        {
            get => get_Parameter(BuiltInParameter.SHEET_NAME)?.AsString() ?? string.Empty;
            set => SetOrAdd(BuiltInParameter.SHEET_NAME, value);
        }
        public bool IsPlaceholder { get; set; }

        private void SetOrAdd(BuiltInParameter bip, string value)
        {
            var p = get_Parameter(bip);
            if (p == null || Id == ElementId.InvalidElementId || Document?.OpenTransaction == null) AddParameter(new Parameter(bip, StorageType.String, value));
            else p.Set(value);
        }

        public ISet<ElementId> GetAllPlacedViews() =>
            new HashSet<ElementId>(Document?.AllElements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.ViewId) ?? Enumerable.Empty<ElementId>());
        public ICollection<ElementId> GetAllViewports() =>
            Document?.AllElements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.Id).ToList() ?? new List<ElementId>();
        public ICollection<ElementId> GetAllScheduleInstances() =>
            Document?.AllElements.OfType<ScheduleSheetInstance>().Where(v => v.OwnerViewId == Id).Select(v => v.Id).ToList() ?? new List<ElementId>();

        private readonly List<ElementId> revisions = new List<ElementId>();
        public IList<ElementId> GetAllRevisionIds() => revisions.ToList();
        public ICollection<ElementId> GetAdditionalRevisionIds() => revisions.ToList();
        public void SetAdditionalRevisionIds(ICollection<ElementId> revisionIds) { revisions.Clear(); revisions.AddRange(revisionIds); }
        public ElementId GetCurrentRevision() => revisions.LastOrDefault() ?? ElementId.InvalidElementId;

        public static ViewSheet Create(Document document, ElementId titleBlockTypeId)
        {
            if (titleBlockTypeId != null && titleBlockTypeId != ElementId.InvalidElementId && !(document.GetElement(titleBlockTypeId) is FamilySymbol))
                throw new Exceptions.ArgumentException("titleBlockTypeId is not a title block type.", nameof(titleBlockTypeId));
            var sheet = document.Add(new ViewSheet { Category = Category.GetCategory(document, BuiltInCategory.OST_Sheets) });
            var number = document.AllElements.OfType<ViewSheet>().Count();
            while (document.AllElements.OfType<ViewSheet>().Any(s => s != sheet && s.SheetNumber == "A" + number)) number++;
            sheet.SheetNumber = "A" + number;
            sheet.Name = "Unnamed";
            if (titleBlockTypeId != null && titleBlockTypeId != ElementId.InvalidElementId && document.GetElement(titleBlockTypeId) is FamilySymbol symbol)
                document.Add(new FamilyInstance { Symbol = symbol, OwnerViewId = sheet.Id, Category = Category.GetCategory(document, BuiltInCategory.OST_TitleBlocks), Location = new LocationPoint(XYZ.Zero) });
            return sheet;
        }

        public static ViewSheet CreatePlaceholder(Document document)
        {
            var sheet = Create(document, ElementId.InvalidElementId);
            sheet.IsPlaceholder = true;
            return sheet;
        }

        public bool CanBeDuplicated(SheetDuplicateOption option) => !IsPlaceholder;

        public ElementId Duplicate(SheetDuplicateOption duplicateOption)
        {
            var copy = Create(Document, ElementId.InvalidElementId);
            copy.Name = Name;
            foreach (var e in Document.AllElements.Where(e => e.OwnerViewId == Id && (e is FamilyInstance || duplicateOption != SheetDuplicateOption.DuplicateEmptySheet && !(e is Viewport))).ToList())
            {
                if (duplicateOption == SheetDuplicateOption.DuplicateEmptySheet && e.Category?.Id.Value != (long)BuiltInCategory.OST_TitleBlocks) continue;
                var c = e.CloneElement(); c.OwnerViewId = copy.Id; Document.Add(c);
            }
            if (duplicateOption == SheetDuplicateOption.DuplicateSheetWithViewsOnly || duplicateOption == SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing || duplicateOption == SheetDuplicateOption.DuplicateSheetWithViewsAsDependent)
            {
                var option = duplicateOption == SheetDuplicateOption.DuplicateSheetWithViewsAsDependent ? ViewDuplicateOption.AsDependent
                    : duplicateOption == SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing ? ViewDuplicateOption.WithDetailing : ViewDuplicateOption.Duplicate;
                foreach (var vp in Document.AllElements.OfType<Viewport>().Where(v => v.SheetId == Id).ToList())
                    if (Document.GetElement(vp.ViewId) is View v && v.CanViewBeDuplicated(option))
                        Viewport.Create(Document, copy.Id, v.Duplicate(option), vp.GetBoxCenter());
            }
            return copy.Id;
        }
    }
}
