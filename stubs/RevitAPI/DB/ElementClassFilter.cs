// Revit API stand-in (host program): passes elements of a class (or its subclasses).
using System;

namespace Autodesk.Revit.DB
{
    public class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) { this.type = type; Inverted = inverted; }
        protected override bool Test(Element element) => type.IsInstanceOfType(element);
    }
}
