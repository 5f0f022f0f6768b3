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

        // The names the Rules & Sets tab reads the row by (left out of the saved profile XML).
        [System.Xml.Serialization.XmlIgnore]
        public ParameterInfo Parameter { get => FilterParam; set => FilterParam = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ParamValueFilters FilterOperator { get => LogicalCondition; set => LogicalCondition = value; }

        [System.Xml.Serialization.XmlIgnore]
        public bool ActualResult { get => ConditionResult; set => ConditionResult = value; }

    }
}
