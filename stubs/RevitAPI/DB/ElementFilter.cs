// Revit API stand-in (host program): the base of element filters: a test on an element.
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter : APIObject
    {
        public bool Inverted { get; protected set; }
        protected abstract bool Test(Element element);
        public bool PassesElement(Element element) => Test(element) != Inverted;
        public bool PassesElement(Document document, ElementId elementId) => document.GetElement(elementId) is Element e && PassesElement(e);
    }

    public abstract class ElementQuickFilter : ElementFilter { }
    public abstract class ElementSlowFilter : ElementFilter { }
    public abstract class ElementLogicalFilter : ElementFilter { }
}
