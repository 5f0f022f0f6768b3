/*
 * Wraps a parameter value text as a filter value (written from the suggestion provider that turns
 * the values it is given into the items it suggests).
 */
using AlneNex.One.OneFilter;

namespace Support
{
    internal static class ParamFilterValueExtensions
    {
        internal static ParamFilterValue ConvertStringValueToParamFilterValue(this string value) => new ParamFilterValue(value);
    }
}
