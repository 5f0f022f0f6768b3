// Revit API stand-in (host program): a view filter by categories (and an element filter).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ParameterFilterElement : FilterElement
    {
        private List<ElementId> categories = new List<ElementId>();
        private ElementFilter filter;
        public ICollection<ElementId> GetCategories() => categories.ToList();
        public void SetCategories(ICollection<ElementId> categoryIds) { categories = categoryIds.ToList(); }
        public ElementFilter GetElementFilter() => filter;
        public void SetElementFilter(ElementFilter elementFilter) { filter = elementFilter; }
        public void ClearRules() { filter = null; }

        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories) => Create(document, name, categories, null);
        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories, ElementFilter elementFilter)
        {
            if (!IsNameUnique(document, name)) throw new Exceptions.ArgumentException("The name is already in use.");
            return document.Add(new ParameterFilterElement { Name = name, categories = categories.ToList(), filter = elementFilter });
        }
        public static bool ElementFilterIsAcceptableForParameterFilterElement(Document document, ICollection<ElementId> categories, ElementFilter elementFilter) => true;
        public static ICollection<ElementId> GetAllFilterableCategories() => new List<ElementId>();
    }
}
