/*
 * Wraps an element with a counter, ParentsCount, which the ++ and -- operators raise and lower by
 * one.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public class ElementProxy
    {
        public Element? Element { get; set; }
        public int ParentsCount { get; set; } = 0;
        public ElementProxy(Element element)
        {
            this.Element = element;
        }
        /// <summary>
        /// The operator changes and returns the same instance, so both proxy++ and ++proxy leave
        /// the one shared object incremented.
        /// </summary>
        public static ElementProxy operator ++(ElementProxy element)
        {
            element.ParentsCount++;
            return element;
        }

        public static ElementProxy operator --(ElementProxy element)
        {
            element.ParentsCount--;
            return element;
        }
    }
}
