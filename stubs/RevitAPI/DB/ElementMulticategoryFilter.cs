// Revit API stand-in (host program): passes elements of any of several categories.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<long> ids;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) { ids = new HashSet<long>(categories.Select(c => (long)c)); Inverted = inverted; }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) { ids = new HashSet<long>(categoryIds.Select(c => c.Value)); Inverted = inverted; }
        protected override bool Test(Element element) => element.Category != null && ids.Contains(element.Category.Id.Value);
    }
}
