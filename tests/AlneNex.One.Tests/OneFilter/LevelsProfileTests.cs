using System.Collections.Generic;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Levels tab's saved profile: its filter sets (each bound a level or reference plane with above/below) survive the copy.
public class LevelsProfileTests
{
    [Fact]
    public void A_Levels_profile_copy_keeps_its_filter_sets_level_and_plane_bounds_as_new_instances()
    {
        var criterion = new FilterCriterion();
        criterion.Filter1.SelectedElementId = 311;
        criterion.Filter1.Condition = LevelValueFilter.Above;
        criterion.Filter2.SelectionTye = 1;
        criterion.Filter2.SelectedElementId = 412;
        criterion.Filter2.Condition = LevelValueFilter.Below;
        var scheme = new FilterScheme { LogicalCondition = (LogicalConditions)1, FilterCriteria = { criterion } };
        var profile = new LevelControlTemplateInfo { FilterName = "Between", ViewName = "3D", SelectedCategories = new List<long> { -2000011 }, FilterSets = new List<FilterScheme> { scheme } };

        var copy = (LevelControlTemplateInfo)profile.Clone();

        Assert.Equal("Between", copy.FilterName);
        Assert.Equal(new List<long> { -2000011 }, copy.SelectedCategories);
        var copied = Assert.Single(Assert.Single(copy.FilterSets).FilterCriteria);
        Assert.NotSame(criterion, copied);
        Assert.Equal((LogicalConditions)1, copy.FilterSets[0].LogicalCondition);
        Assert.Equal((311L, LevelValueFilter.Above), (copied.Filter1.SelectedElementId, copied.Filter1.Condition));
        Assert.Equal((1, 412L, LevelValueFilter.Below), (copied.Filter2.SelectionTye, copied.Filter2.SelectedElementId, copied.Filter2.Condition));
    }
}
