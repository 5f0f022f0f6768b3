using Autodesk.Revit.DB;
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.Extensions;

namespace AlneNex.One.Revit.Extensions
{
    /// <summary>
    /// Extension methods for ForgeTypeId.
    /// </summary>
    public static class ForgeExtensions
    {

        /// <summary>
        /// Checks if the given ForgeTypeId represents an invalid type.
        /// </summary>
        /// <param name="forgeId">The ForgeTypeId to check.</param>
        /// <returns>True if the ForgeTypeId represents an invalid type; otherwise, false.</returns>
        public static bool IsInvalidType(this ForgeTypeId forgeId) => forgeId == new ForgeTypeId();

        /// <summary>
        /// Checks if the given ForgeTypeId represents a family type.
        /// </summary>
        /// <param name="forgeId">The ForgeTypeId to be checked.</param>
        /// <returns>True if the ForgeTypeId represents a family type; otherwise, false.</returns>
        public static bool IsFamilyType(this ForgeTypeId forgeId) => Category.IsBuiltInCategory(forgeId);

        /// <summary>
        /// Checks if the given ForgeTypeId is a custom type.
        /// </summary>
        /// <param name="forgeId">The ForgeTypeId to be checked.</param>
        /// <returns>True if the ForgeTypeId is "autodesk.spec:custom", false otherwise.</returns>
        public static bool IsCustomType(this ForgeTypeId forgeId) => forgeId == new ForgeTypeId("autodesk.spec:custom");
        
        /// <summary>
        /// Converts a string forge ID to a ForgeTypeId object.
        /// </summary>
        /// <param name="forgeId">The string forge ID to convert.</param>
        /// <returns>A ForgeTypeId object representing the given forge ID.</returns>
        public static ForgeTypeId AsForgeElement(this string forgeId) => new(forgeId);

        /// <summary>
        /// Determines whether two ForgeTypeId parameters have the equal parameter type.
        /// </summary>
        /// <param name="p">The first ForgeTypeId parameter.</param>
        /// <param name="q">The second ForgeTypeId parameter.</param>
        /// <returns>True if the parameters have the equal parameter type, false otherwise.</returns>
        public static bool HasEqualParameterType(this ForgeTypeId p, ForgeTypeId q) => p == q;
        
        /// <summary>
        /// Checks if two string forge IDs have an equal parameter type.
        /// </summary>
        /// <param name="p">The first forge ID.</param>
        /// <param name="q">The second forge ID.</param>
        /// <returns>True if the two forge IDs have an equal parameter type, otherwise false.</returns>
        public static bool HasEqualParameterType(this string p, ForgeTypeId q) => p.AsForgeElement() == q;
    }
}
