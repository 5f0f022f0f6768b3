using AlneNex.One.GeometryLibrary;
using AlneNex.One.GeometryLibrary.Point;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;
using Line = AlneNex.One.GeometryLibrary.Line;

namespace AlneNex.One.Tests.ReOrdering;

[Collection(RevitSession.Name)]
public class NumberingTests
{
    /// <summary>
    /// Queues the request and raises the shared event, as the window does.
    /// </summary>
    private static void Run(ApplyOrderingValueEvent request)
    {
        RevitController.Instance.ExternalEventManager.AddRequest(request);
        RevitController.Instance.ExternalEvent.Raise();
    }

    [Fact]
    public void A_numbering_with_prefix_start_and_step_renumbers_the_elements_in_list_order()
    {
        var model = new ReOrderingModel();
        var instances = model.Instances();
        var finished = 0;
        var request = new ApplyOrderingValueEvent { Instances = instances, Numbering = SequenceNumbering.Create("08", "2", "D-", "") };
        request.TaskFinished += () => finished++;

        Run(request);

        Assert.Equal(new[] { "D-08", "D-10", "D-12" }, model.Doors.Select(d => ReOrderingModel.Mark(d)));
        Assert.Equal(1, finished);
        Assert.All(instances, i => Assert.False(i.IsModified));
        Assert.Equal("D-12", instances[2].SelectedParameter.Value);
    }

    [Fact]
    public void A_rule_joins_text_the_number_and_a_parameter_and_restarts_its_count_when_the_reset_parameter_changes()
    {
        var model = new ReOrderingModel();
        var rule = new Rule
        {
            Separator = "-",
            CustomValues = new List<CustomValue>
            {
                new() { Type = CustomValueType.CustomField, Value = "D" },
                new() { Type = CustomValueType.StartStep, Value = "Step" },
                new() { Type = CustomValueType.Parameter, Value = "Level Name" },
            },
            ResetCountOnParameterChange = true,
            ResetParameters = { new ResetParameter { Id = 1, Name = "level name" } },
        };
        var numbering = SequenceNumbering.Create("1", "1", "ignored", "");
        numbering.Rule = rule;

        Run(new ApplyOrderingValueEvent { Instances = model.Instances(), Numbering = numbering });

        Assert.Equal(new[] { "D-1-L1", "D-2-L1", "D-1-L2" }, model.Doors.Select(d => ReOrderingModel.Mark(d)));
    }

    [Fact]
    public void A_value_the_parameter_refuses_is_reported_and_leaves_the_element_as_it_was()
    {
        var model = new ReOrderingModel();
        var instances = model.Instances("Count");
        var written = new List<Instance>();
        var (finished, fallback) = (0, 0);
        var request = new ApplyOrderingValueEvent { Instances = instances, Numbering = SequenceNumbering.Create("1", "1", "D-", "") };
        request.ApplyFinished += written.AddRange;
        request.TaskFinished += () => finished++;
        request.FallbackTaskFinished += () => fallback++;

        Run(request);

        Assert.All(model.Doors, d => Assert.Equal(0, d.LookupParameter("Count").AsInteger()));
        Assert.Equal(model.Doors.Select(d => d.Id.Value.ToString()), request.Reports.Select(r => r.ElementId));
        Assert.Equal("Count: D-1", request.Reports[0].Message);
        Assert.Empty(written);
        Assert.Equal((0, 1), (finished, fallback));

        var plain = new ApplyOrderingValueEvent { Instances = instances, Numbering = SequenceNumbering.Create("5", "x", "", "") };
        Run(plain);

        Assert.Equal(new[] { 5, 6, 7 }, model.Doors.Select(d => d.LookupParameter("Count").AsInteger()));
        Assert.Empty(plain.Reports);
    }

    [Theory]
    [InlineData(IntersectionType.Crossing, new[] { "1", "2", "" })]
    [InlineData(IntersectionType.Vertex, new[] { "2", "1", "" })]
    public void Ordering_along_picked_lines_numbers_the_elements_they_cross_in_the_order_the_path_reaches_them(IntersectionType type, string[] marks)
    {
        var model = new ReOrderingModel();
        model.Doors[0].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -1, 0), Max = new XYZ(20, 1, 3) };
        model.Doors[1].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4, -1, 0), Max = new XYZ(6, 1, 3) };
        model.Doors[2].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4, 29, 0), Max = new XYZ(6, 31, 3) };
        var instances = model.Instances();
        var picked = new[] { new Line(new Point3D(10, 0, 0), new Point3D(25, 0, 0)), new Line(new Point3D(-5, 0, 0), new Point3D(10, 0, 0)) };

        var ordered = FabricationFilters.FilterByPolygon(instances, type, picked.GetOrderedOpenConnectedLines().ToList())
            .Where(p => p.IsIntersect).OrderBy(p => p.IntersectIndex).ThenBy(p => p.Parameter)
            .Select(p => instances.Single(i => i.Id == p.Id)).ToList();
        Run(new ApplyOrderingValueEvent { Instances = ordered, Numbering = SequenceNumbering.Create("1", "1", "", "") });

        Assert.Equal(marks, model.Doors.Select(ReOrderingModel.Mark));
    }

    [Fact]
    public void Clearing_writes_an_empty_value_to_the_checked_rows_and_a_reset_edit_is_not_written()
    {
        var model = new ReOrderingModel();
        Run(new ApplyOrderingValueEvent { Instances = model.Instances(), Numbering = SequenceNumbering.Create("1", "1", "A", "") });
        var instances = model.Instances();
        instances[0].UpdateOrder(true);
        instances[2].UpdateOrder(true);
        instances[1].SelectedParameter.ModifiedValue = "X";

        instances.Where(i => i.IsSelected).ToList().ForEach(i => i.ClearValue());
        instances[1].ResetValue();
        var pending = instances.Where(i => i.IsSelected && i.IsModified).ToList();
        Run(new ApplyOrderingValueEvent { Instances = pending });

        Assert.Equal(new[] { "", "A2", "" }, model.Doors.Select(ReOrderingModel.Mark));
        Assert.False(instances[1].IsModified);
        Assert.Equal(2, pending.Count);
    }

    [Fact]
    public void Stepping_the_manual_order_moves_the_next_value_by_the_step_keeping_its_zeros_or_through_the_rule()
    {
        var manual = new OrderManuallyViewModel { Value = "09", Multiplier = "2", Prefix = "D-", Suffix = "/a" };

        manual.ForwardCommand.Execute(null);
        Assert.Equal("D-11/a", manual.TotalValue);
        manual.BackwardCommand.Execute(null);
        manual.BackwardCommand.Execute(null);
        Assert.Equal("D-07/a", manual.TotalValue);

        manual.IsRulesChecked = true;
        manual.SelectedRule = new Rule
        {
            Separator = "_",
            CustomValues = new List<CustomValue> { new() { Type = CustomValueType.CustomField, Value = "W" }, new() { Type = CustomValueType.StartStep, Value = "Step" } },
        };
        manual.ForwardCommand.Execute(null);
        Assert.Equal("W_09", manual.TotalValue);
    }
}
