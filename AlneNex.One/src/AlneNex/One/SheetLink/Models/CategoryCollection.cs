/*
 * One entry of the tool's pickers: a schedule of the model (Id is the schedule's element id) or a
 * model category (Id is the category id), with the elements it lists. The elements are read from
 * the active document the first time they are asked for: the rows a schedule lists, or the
 * instances of the category. The changes read back from its sheet of an edited workbook are kept
 * with it until the import has applied them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetLink.Models
{
    public interface ICategoryModel
    {
        long Id { get; }

        string CategoryName { get; }

        bool IsSelected { get; set; }

        long? GetElementsCategory();

        long GetElementIdValue();

        List<Element> GetElements();
    }

    /// <summary>
    /// The filters of the schedules list: every schedule, only those placed on sheets, or only the
    /// one shown in the active view.
    /// </summary>
    public enum ElementFilters
    {
        AllElements,
        SheetOnly,
        ActiveViewOnly
    }

    public class CategoryCollection : ModelBase, ICategoryModel
    {
        private bool _isSelected;
        private List<Element> _elements;

        public long Id { get; set; }

        public string CategoryName { get; set; }

        public long? ElementsCategory { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>The cells of its sheet that differ from the model, read by the import.</summary>
        public List<ChangedColumns> Changes { get; } = new List<ChangedColumns>();

        public long? GetElementsCategory() => ElementsCategory;

        public long GetElementIdValue() => Id;

        public List<Element> GetElements() => _elements ??= ReadElements(SheetLinkContext.GetActiveDocument()?.Document);

        public void SetElements(IEnumerable<Element> elements) => _elements = elements?.ToList();

        private List<Element> ReadElements(Document document)
        {
            if (document == null) return new List<Element>();
            if (document.GetElement(new ElementId(Id)) is ViewSchedule schedule)
            {
                return new FilteredElementCollector(document, schedule.Id).WhereElementIsNotElementType().ToList();
            }

            return new FilteredElementCollector(document).OfCategoryId(new ElementId(Id)).WhereElementIsNotElementType().ToList();
        }

        public override string ToString() => CategoryName;
    }
}
