using System.Collections.Generic;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using Autodesk.Revit.DB;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Levels tab's Filter: the checked categories' elements that lie between the chosen level and horizontal reference plane.
public class LevelsFilterTests
{
    [Fact]
    public void The_Levels_filter_keeps_the_elements_between_a_level_and_a_plane_and_an_Or_set_lets_either_row_through()
    {
        var doc = new Document("Project1");
        var floor1 = Level.Create(doc, 0);
        var plane = doc.Add(new ReferencePlane { BubbleEnd = new XYZ(0, 0, 10), FreeEnd = new XYZ(1, 0, 10), Normal = XYZ.BasisZ });
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        Element Wall(double bottom, double top) => doc.Add(new Element { Category = walls, BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, 0, bottom), Max = new XYZ(1, 1, top) } });
        var inside = Wall(0, 10);
        var above = Wall(10, 20);
        var below = Wall(-5, 0);
        var rows = new List<ICategoryViewModel> { new CategoryViewModel(walls, new List<string>(), new List<Element> { inside, above, below }) };
        var between = new FilterCriterion();
        between.Filter1.SelectedElementId = floor1.Id.Value;
        between.Filter1.Condition = LevelValueFilter.Above;
        between.Filter2.SelectionTye = 1;
        between.Filter2.SelectedElementId = plane.Id.Value;
        between.Filter2.Condition = LevelValueFilter.Below;
        var underFloor = new FilterCriterion();
        underFloor.Filter1.SelectedElementId = floor1.Id.Value;
        underFloor.Filter1.Condition = LevelValueFilter.Below;

        Assert.Equal(new List<ElementId> { inside.Id }, FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { FilterCriteria = { between } } }));
        Assert.Equal(new List<ElementId> { inside.Id, below.Id }, FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { LogicalCondition = LogicalConditions.Or, FilterCriteria = { between, underFloor } } }));
        Assert.Empty(FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { FilterCriteria = { between, underFloor } } }));
    }
}
