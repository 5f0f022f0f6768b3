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

        // The names the Rules & Sets tab reads the set by (left out of the saved profile XML).
        [System.Xml.Serialization.XmlIgnore]
        public LogicalConditions AndOrCondition { get => LogicalCondition; set => LogicalCondition = value; }

        [System.Xml.Serialization.XmlIgnore]
        public bool ActualResult { get => SetResult; set => SetResult = value; }

        /// <summary>Whether the set's rows are shown unfolded; clearing the rows folds it.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsExpanded { get; set; }
    }
}
