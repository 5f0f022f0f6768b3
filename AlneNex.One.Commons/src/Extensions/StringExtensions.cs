/*
 * String comparison for names read from Revit: equal when the two are the same text (ordinal, as
 * the names' hash codes are), null only equal to null.
 */
namespace AlneNex.One.Commons.Extensions
{
    public static class StringExtensions
    {
        public static bool Compare(this string value, string other) => string.Equals(value, other, System.StringComparison.Ordinal);
    }
}
