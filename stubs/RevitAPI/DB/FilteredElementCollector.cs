// Revit API stand-in (host program): finds elements of a document (or visible in a view) by filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private readonly Document document;
        private readonly List<Func<Element, bool>> tests = new List<Func<Element, bool>>();
        private readonly HashSet<ElementId> only;

        public FilteredElementCollector(Document document) { this.document = document; }

        /// <summary>The elements visible in the view: not element types, not hidden there, owned by no view or by it.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            this.document = document;
            var view = document.GetElement(viewId) as View ?? throw new Exceptions.ArgumentException("viewId is not a view.");
            tests.Add(e => !(e is ElementType) && !(e is View) && e.Category != null
                && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId)
                && view.IsElementVisible(e));
            // A schedule lists the elements of its category.
            if (view is ViewSchedule schedule && schedule.Definition.CategoryId != ElementId.InvalidElementId)
                tests.Add(e => e.Category.Id == schedule.Definition.CategoryId);
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            this.document = document;
            only = new HashSet<ElementId>(elementIds);
        }

        private FilteredElementCollector Where(Func<Element, bool> test) { tests.Add(test); return this; }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Where(e => e.Category != null && e.Category.Id.Value == (long)category);
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Where(e => e.Category != null && e.Category.Id == categoryId);
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Where(e => e.OwnerViewId == ElementId.InvalidElementId);
        public FilteredElementCollector WhereElementIsCurveDriven() => Where(e => e.Location is LocationCurve);
        public FilteredElementCollector OwnedByView(ElementId viewId) => Where(e => e.OwnerViewId == viewId);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesElement);
        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            var set = new HashSet<ElementId>(idsToExclude);
            return Where(e => !set.Contains(e.Id));
        }
        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            var mine = this.ToList();
            var ids = new HashSet<ElementId>(mine.Select(e => e.Id).Concat(other.Select(e => e.Id)));
            tests.Clear();
            return Where(e => ids.Contains(e.Id));
        }
        public FilteredElementCollector IntersectWith(FilteredElementCollector other)
        {
            var ids = new HashSet<ElementId>(other.Select(e => e.Id));
            return Where(e => ids.Contains(e.Id));
        }

        public IList<Element> ToElements() => this.ToList();
        public ICollection<ElementId> ToElementIds() => this.Select(e => e.Id).ToList();
        public Element FirstElement() => this.FirstOrDefault();
        public ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => this.Count();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(this.ToList());

        public IEnumerator<Element> GetEnumerator() =>
            document.AllElements.Where(e => (only == null || only.Contains(e.Id)) && tests.All(t => t(e))).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly IEnumerator<Element> inner;
        internal FilteredElementIterator(IEnumerable<Element> items) { inner = items.GetEnumerator(); }
        public Element Current => inner.Current;
        object IEnumerator.Current => inner.Current;
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
        public void Dispose() => inner.Dispose();
    }
}
