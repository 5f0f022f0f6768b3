/*
 * Groups filter criteria under one logical condition; the list starts empty rather than null, so
 * callers can add to it at once.
 */
using System.Collections.Generic;
using AlneNex.One.OneFilter.Enums;

namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public class FilterScheme
{
    private LogicalConditions _logicalCondition;

    public LogicalConditions LogicalCondition
    {
        get
        {
            return _logicalCondition;
        }
        set
        {
            _logicalCondition = value;
        }
    }

    public List<FilterCriterion> FilterCriteria { get; set; } = new List<FilterCriterion>();
}
