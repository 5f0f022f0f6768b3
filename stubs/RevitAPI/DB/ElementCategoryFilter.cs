// Revit API stand-in (host program): passes elements of one category.
namespace Autodesk.Revit.DB
{
    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId categoryId;
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId((long)category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId((long)category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) { this.categoryId = categoryId; Inverted = inverted; }
        public ElementId CategoryId => categoryId;
        protected override bool Test(Element element) => element.Category != null && element.Category.Id == categoryId;
    }
}
