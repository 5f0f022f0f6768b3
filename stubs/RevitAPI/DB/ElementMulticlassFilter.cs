// Revit API stand-in (host program): passes elements of any of several classes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly List<Type> types;
        public ElementMulticlassFilter(IList<Type> typeList) : this(typeList, false) { }
        public ElementMulticlassFilter(IList<Type> typeList, bool inverted) { types = typeList.ToList(); Inverted = inverted; }
        protected override bool Test(Element element) => types.Any(t => t.IsInstanceOfType(element));
    }
}
