using System.Collections.Generic;
using AlneNex.One.OneFilter;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Rules & Sets tab's saved profile: the scope, categories and rule sets it saves are what a
// profile change reads back; text that holds no profile reads back as none.
public class RulesAndSetsProfileTests
{
    [Fact]
    public void A_Rules_and_Sets_profile_reads_back_its_scope_categories_and_rule_sets()
    {
        var condition = new FilterCondition
        {
            FilterParam = new ParameterInfo { Id = 7, Name = "Mark", ParameterFilterType = ParameterFilterTypes.Instance, FilterType = FilterTypes.StringFilter },
            LogicalCondition = ParamValueFilters.Contains,
            Value = "A-"
        };
        var template = new TemPlateInfo
        {
            SelectionType = SelectionTypes.ActiveView,
            SelectedCategories = new List<long> { -2000011, -2000023 },
            FilterSets = new List<FilterSet> { new FilterSet { LogicalCondition = LogicalConditions.Or, FilterConditions = { condition } } }
        };

        var read = ProfileUtility.GetProfileInformation(ProfileUtility.GetProfileData(template));

        Assert.Equal(SelectionTypes.ActiveView, read.SelectionType);
        Assert.Equal(new List<long> { -2000011, -2000023 }, read.SelectedCategories);
        var set = Assert.Single(read.FilterSets);
        Assert.Equal(LogicalConditions.Or, set.LogicalCondition);
        var rule = Assert.Single(set.FilterConditions);
        Assert.Equal(condition.FilterParam, rule.FilterParam);
        Assert.Equal((ParamValueFilters.Contains, "A-"), (rule.LogicalCondition, rule.Value));
        Assert.Null(ProfileUtility.GetProfileInformation("FiltersSettings"));
    }
}
