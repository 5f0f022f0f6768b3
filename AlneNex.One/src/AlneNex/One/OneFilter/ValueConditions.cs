/*
 * The conditions the filter rows offer for a parameter (written from its callers, the Filter tab
 * and the rule condition row): by the parameter's filter type, under their own names, and the
 * yes/no choices with the values a yes/no parameter holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.Enums;

namespace AlneNex.One.OneFilter
{
    internal static class ValueConditions
    {
        internal static Dictionary<string, string> FillYesOrNoListTypes() => new() { { "Yes", "1" }, { "No", "0" } };

        /// <summary>
        /// Yes/no parameters are tested for (in)equality, numbers also compared by size, texts by
        /// every condition.
        /// </summary>
        internal static Dictionary<string, ParamValueFilters> FillParameterValueFilter(FilterTypes filterType)
        {
            var conditions = Enum.GetValues(typeof(ParamValueFilters)).Cast<ParamValueFilters>();
            conditions = filterType switch
            {
                FilterTypes.YesOrNo => conditions.Where(c => c <= ParamValueFilters.DoesNotEqual),
                FilterTypes.NumberFilter or FilterTypes.StringAsNumber => conditions.Where(c => c <= ParamValueFilters.IsLessThanOrEqualTo),
                _ => conditions
            };
            return conditions.ToDictionary(c => c.ToString(), c => c);
        }
    }
}
