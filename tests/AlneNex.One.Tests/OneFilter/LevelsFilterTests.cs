using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;
using Autodesk.Revit.DB;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Levels tab's Filter: the checked categories' elements that lie between the level and horizontal reference plane
// chosen in a condition row.
public class LevelsFilterTests
{
    [Fact]
    public void The_Levels_filter_keeps_the_elements_between_a_level_and_a_plane_and_an_Or_set_lets_either_row_through()
    {
        var doc = new Document("Project1");
        var floor1 = Level.Create(doc, 0);
        var plane = doc.Add(new ReferencePlane { BubbleEnd = new XYZ(0, 0, 10), FreeEnd = new XYZ(1, 0, 10), Normal = XYZ.BasisZ });
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        ElementInformation Listed(Element element) { var info = new ElementInformation(); info.Populate(element); return info; }
        Element Wall(double bottom, double top) => doc.Add(new Element { Category = walls, BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, 0, bottom), Max = new XYZ(1, 1, top) } });
        var inside = Wall(0, 10);
        var above = Wall(10, 20);
        var below = Wall(-5, 0);
        var rows = new List<ICategoryViewModel> { new CategoryViewModel(walls, new List<string>(), new List<Element> { inside, above, below }) };
        // A condition row added to a set, as its controls set it: the level half (title Level, the level, Above), the plane
        // half (title ReferencePlane, the plane, Below). Its constructors take its WPF control and panel, so the row is
        // made without them and given the lists its start reads from the document.
        var row = (ConditionSetViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ConditionSetViewModel));
        row.FilterCriterion = new FilterCriterion();
        row.UpperConditionInformation = new ConditionInformation { LevelInformation = { Listed(floor1) } };
        row.LowerConditionInformation = new ConditionInformation { RpInformation = { Listed(plane) } };
        row.UpperConditionInformation.SelectedTitle = 0;
        row.UpperConditionInformation.SelectedInformation = row.UpperConditionInformation.Information[0];
        row.Commands["SelectionInTitle1"].Execute(null);
        row.LowerConditionInformation.SelectedTitle = 1;
        row.LowerConditionInformation.SelectedInformation = row.LowerConditionInformation.Information[0];
        row.Commands["SelectionInTitle2"].Execute(null);
        row.LowerConditionInformation.LevelCondition = 1;
        row.ChangeInRpCondition.Execute(null);
        var between = row.FilterCriterion;
        var underFloor = new FilterCriterion();
        underFloor.Filter1.SelectedElementId = floor1.Id.Value;
        underFloor.Filter1.Condition = LevelValueFilter.Below;

        Assert.Equal(new List<ElementId> { inside.Id }, FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { FilterCriteria = { between } } }));
        Assert.Equal(new List<ElementId> { inside.Id, below.Id }, FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { LogicalCondition = LogicalConditions.Or, FilterCriteria = { between, underFloor } } }));
        Assert.Empty(FilterExternalEvent.CollectElements(doc, rows, new List<FilterScheme> { new() { FilterCriteria = { between, underFloor } } }));
        // The row restored from the saved criterion (its constructor's fill of each half, on the lists its start reads)
        // shows the level and the plane again, each found in the list its title names.
        var restored = (ConditionSetViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ConditionSetViewModel));
        var fill = typeof(ConditionSetViewModel).GetMethod("FillUIData", BindingFlags.Instance | BindingFlags.NonPublic)!;
        foreach (var (half, saved) in new[] { (new ConditionInformation(), between.Filter1), (new ConditionInformation(), between.Filter2) })
        {
            half.LevelInformation.Add(Listed(floor1));
            half.RpInformation.Add(Listed(plane));
            fill.Invoke(restored, new object[] { half, saved });
            Assert.Same(saved.SelectionTye == 0 ? floor1 : plane, half.SelectedInformation?.Element);
        }
    }

    // The tab's category list: a ticked row runs its LevelsCategorySelected, which hands the row to the tab's view
    // model on the Levels context (its regrouping and its read of the filter sets' panel are WPF, so a list takes the
    // rows handed over here), and Filter collects the elements of those rows.
    [Fact]
    public void A_category_picked_in_the_Levels_tab_limits_the_filtered_elements_to_it()
    {
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var floors = Category.GetCategory(doc, BuiltInCategory.OST_Floors);
        var wall = doc.Add(new Element { Name = "W1", Category = walls });
        var floor = doc.Add(new Element { Name = "F1", Category = floors });
        var wallsRow = new CategoryViewModel(walls, new List<string>(), new List<Element> { wall });
        var floorsRow = new CategoryViewModel(floors, new List<string>(), new List<Element> { floor });
        var picked = new List<ICategoryViewModel>();
        EventAggregator.Instance.Subscribe<CategoryViewModel>(picked, picked.Add, Context.LevelsCategoryChecked);

        wallsRow.IsSelected = true;
        wallsRow.Commands["LevelsCategorySelected"].Execute(null);
        floorsRow.Commands["LevelsCategorySelected"].Execute(null);
        EventAggregator.Instance.Unsubscribe<CategoryViewModel>(picked, Context.LevelsCategoryChecked);

        Assert.Equal(new[] { wall.Id }, FilterExternalEvent.CollectElements(doc, picked, new List<FilterScheme>()));
    }
}
