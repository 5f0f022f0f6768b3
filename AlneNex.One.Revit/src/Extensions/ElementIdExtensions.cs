/*
 * Converts between ElementId and its long value, and gives a built-in category's enum number as an
 * int.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    /// <summary>
    /// Extension methods for ElementId.
    /// </summary>
    public static class ElementIdExtensions
    {
        /// <summary>
        /// Converts the given ElementId to its value as a long.
        /// </summary>
        /// <param name="id">The ElementId to convert.</param>
        /// <returns>The value of the ElementId as a long.</returns>
        public static long AsValue(this ElementId id) => id.Value;
        /// <summary>
        /// Converts a long value to an ElementId object.
        /// </summary>
        /// <param name="id">The long value to convert.</param>
        /// <returns>An ElementId object representing the given long value.</returns>
        public static ElementId AsElementId(this long id) => new(id);
        /// <summary>
        /// A plain enum cast; it gives the same number that the category's ElementId carries as its
        /// value.
        /// </summary>
        public static int AsValue(this BuiltInCategory category) => (int) category;
    }
}
