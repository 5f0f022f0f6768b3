// Revit API stand-in (host program): the base of view filters.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilterElement : Element
    {
        public static bool IsNameUnique(Document document, string name) => !document.AllElements.OfType<FilterElement>().Any(f => f.Name == name);
    }
}
