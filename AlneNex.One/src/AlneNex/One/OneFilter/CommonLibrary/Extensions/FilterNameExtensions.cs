/*
 * What the name dialog reads (written from its caller): the document's filters (saved selections
 * and rule filters), each filter's name, and a button's caption as text.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.CommonLibrary
{
    internal static class FilterNameExtensions
    {
        internal static IEnumerable<FilterElement> GetExistingFilterNames(this Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(FilterElement)).Cast<FilterElement>();

        internal static string GetName(this Element element) => element.Name;

        internal static string GetContentAsString(this object content) => content?.ToString();
    }
}
