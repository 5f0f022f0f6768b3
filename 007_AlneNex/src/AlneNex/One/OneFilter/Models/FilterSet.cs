/*
 * Groups condition rows joined by one logical condition and holds the set's combined result; the
 * condition list starts empty, never null.
 */
using AlneNex.One.OneFilter.Enums;
using System;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter.Models
{
    [Serializable]
    public class FilterSet
    {
        public FilterSet()
        {
            FilterConditions = new List<FilterCondition>();
        }
        public LogicalConditions LogicalCondition { get; set; }

        public List<FilterCondition> FilterConditions { get; set; }

        public bool SetResult { get; set; }
    }
}
