// Revit API stand-in (host program): passes elements owned by a view.
namespace Autodesk.Revit.DB
{
    public class ElementOwnerViewFilter : ElementQuickFilter
    {
        private readonly ElementId viewId;
        public ElementOwnerViewFilter(ElementId viewId) : this(viewId, false) { }
        public ElementOwnerViewFilter(ElementId viewId, bool inverted) { this.viewId = viewId; Inverted = inverted; }
        protected override bool Test(Element element) => element.OwnerViewId == viewId;
    }
}
