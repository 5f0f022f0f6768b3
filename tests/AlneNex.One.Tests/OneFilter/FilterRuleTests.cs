using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using Autodesk.Revit.DB;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Filter tab: a category's type rows, kept or dropped by a parameter rule, give their elements
// over the whole model, the active view or the current selection.
public class FilterRuleTests
{
    private static CustomItem Row(Element type, bool inView, bool selected, string width)
    {
        var row = new CustomItem { TypeElement = type, ActiveFilter = new Filter { IsInActiveView = inView, IsSelectedInView = selected } };
        row.ParameterInfoCollection["Width"] = new List<ParameterInfo> { new ParameterInfo { Name = "Width", Value = width, FilterType = FilterTypes.NumberFilter } };
        return row;
    }

    [Fact]
    public void A_category_filtered_by_a_parameter_rule_gives_its_passing_rows_over_model_view_and_selection()
    {
        var doc = new Document("Project1");
        var t1 = doc.Add(new WallType { Name = "Generic 300" });
        var t2 = doc.Add(new WallType { Name = "Generic 250" });
        var t3 = doc.Add(new WallType { Name = "Generic 100" });
        var walls = new CustomItem { Name = "Walls", IsCate = true };
        walls.Children.AddRange(new[] { Row(t1, true, false, "300"), Row(t2, false, true, "250.5"), Row(t3, true, true, "100") });
        var rule = new ParameterInfo { Name = "Width" };

        walls.Children.ForEach(row => row.IsEnabled = row.HasParameter(rule) && row.CheckParamValue(rule, ParamValueFilters.IsGreaterThan, "200"));

        Assert.Equal(new[] { t1.Id, t2.Id }, walls.GetElementIds(false, false));
        Assert.Equal(new[] { t1.Id }, walls.GetElementIds(true, false));
        Assert.Equal(new[] { t2.Id }, walls.GetElementIds(false, true));
        Assert.False(walls.Children[0].CheckParamValue(rule, ParamValueFilters.IsLessThanOrEqualTo, "299.9"));
    }
}
