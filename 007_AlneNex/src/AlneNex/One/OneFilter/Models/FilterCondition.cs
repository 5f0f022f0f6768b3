/*
 * Holds one parameter-filter row: the parameter, the comparison chosen (Equals unless changed),
 * the typed value and the evaluated result.
 */
using AlneNex.One.OneFilter.Enums;
using System;

namespace AlneNex.One.OneFilter.Models
{
    [Serializable]
    public class FilterCondition
    {
        public FilterCondition()
        {
            LogicalCondition = ParamValueFilters.Equals;
        }

        public ParameterInfo FilterParam { get; set; }

        public ParamValueFilters LogicalCondition { get; set; }

        public bool ConditionResult { get; set; }

        public string Value { get; set; }

    }
}
