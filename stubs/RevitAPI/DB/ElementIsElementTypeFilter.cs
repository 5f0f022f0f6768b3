// Revit API stand-in (host program): passes element types (or, inverted, the other elements).
namespace Autodesk.Revit.DB
{
    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) { Inverted = inverted; }
        protected override bool Test(Element element) => element is ElementType;
    }
}
