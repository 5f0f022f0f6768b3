/*
 * The element of an id as the type the caller expects, or null when the id names no such element.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static partial class DocumentExtensions
    {
        public static T AsElement<T>(this Document doc, ElementId id) where T : Element => doc.GetElement(id) as T;
    }
}
