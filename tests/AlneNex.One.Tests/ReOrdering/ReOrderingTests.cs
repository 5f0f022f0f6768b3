using AlneNex.One.GeometryLibrary;
using AlneNex.One.GeometryLibrary.Point;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;
using Line = AlneNex.One.GeometryLibrary.Line;

namespace AlneNex.One.Tests.ReOrdering;

[Collection(RevitSession.Name)]
public class ReOrderingTests
{
    [Fact]
    public void The_tree_lists_model_elements_by_category_family_and_type_with_their_numberable_parameters()
    {
        var model = new ReOrderingModel();
        model.Doc.Add(new Element { Name = "Tag", Category = Category.GetCategory(model.Doc, BuiltInCategory.OST_GenericAnnotation) });
        model.Doors[0].AddParameter(new Parameter("Host", StorageType.ElementId, ElementId.InvalidElementId));

        var category = Assert.Single(new AlneNex.One.ReOrdering.Core.TempEntryPoint(model.UiDoc).GetCategoriesWithChildren(model.Doc));
        var type = (InstanceType)Assert.Single(Assert.Single(category.Children).Children);

        Assert.Equal(("Door", "900"), (category.Children[0].Name, type.Name));
        Assert.Equal(model.Doors.Select(d => d.Id.Value), type.Children.Select(i => i.Id));
        var first = (Instance)type.Children[0];
        Assert.Equal(new[] { (long)BuiltInParameter.ALL_MODEL_MARK + "", "Count", "Level Name" }, first.ParameterInfoCollection.Select(p => p.Id < 0 ? p.Id + "" : p.Name).OrderBy(n => n));
        Assert.Contains(first.AllParameterInfoCollection, p => p.Name == "Host");
        Assert.Equal("L1", first.ParameterInfoCollection.Single(p => p.Name == "Level Name").Value);
    }

    [Theory]
    [InlineData(IntersectionType.Crossing, new[] { 0, 1 })]
    [InlineData(IntersectionType.Vertex, new[] { 1, 0 })]
    public void Ordering_along_picked_lines_keeps_the_elements_they_cross_in_the_order_the_path_reaches_them(IntersectionType type, int[] doors)
    {
        var model = new ReOrderingModel();
        model.Doors[0].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -1, 0), Max = new XYZ(20, 1, 3) };
        model.Doors[1].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4, -1, 0), Max = new XYZ(6, 1, 3) };
        model.Doors[2].BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4, 29, 0), Max = new XYZ(6, 31, 3) };
        var picked = new[] { new Line(new Point3D(10, 0, 0), new Point3D(25, 0, 0)), new Line(new Point3D(-5, 0, 0), new Point3D(10, 0, 0)) };

        var ordered = FabricationFilters.FilterByPolygon(model.Instances(), type, picked.GetOrderedOpenConnectedLines().ToList())
            .Where(p => p.IsIntersect).OrderBy(p => p.IntersectIndex).ThenBy(p => p.Parameter);

        Assert.Equal(doors.Select(i => model.Doors[i].Id.Value), ordered.Select(p => p.Id));
    }

    [Fact]
    public void Rules_saved_as_XML_read_back_with_their_values_counters_and_reset_parameters()
    {
        var file = Path.Combine(Directory.CreateTempSubdirectory("ReOrderingRules").FullName, "rules.xml");
        var rule = new Rule
        {
            Name = "Doors",
            Separator = ".",
            ResetCountOnParameterChange = true,
            ResetParameters = { new ResetParameter { Id = (long)BuiltInParameter.ALL_MODEL_MARK, Name = "Mark" } },
            CustomValues = new List<CustomValue>
            {
                new() { Type = CustomValueType.CustomField, Value = "D" },
                new CounterCustomValue { Type = CustomValueType.Counter, Value = "Counter (Starting Number: 3)", StartingNumber = "3" },
                new() { Type = CustomValueType.StartStep, Value = "Step" },
            },
        };

        Assert.True(XMLUtility.SerialiseInfo(new System.Collections.ObjectModel.ObservableCollection<Rule> { rule }, file));
        var read = Assert.Single(XMLUtility.DeserialiseInfo<System.Collections.ObjectModel.ObservableCollection<Rule>>(file));

        Assert.Equal(("Doors", true, rule.BuildValueText("7")), (read.Name, read.ResetCountOnParameterChange, read.BuildValueText("7")));
        Assert.Equal("3", Assert.IsType<CounterCustomValue>(read.CustomValues[1]).StartingNumber);
        Assert.True(Assert.Single(read.ResetParameters).Matches((long)BuiltInParameter.ALL_MODEL_MARK, "other name"));
        File.WriteAllText(file, "<not a rule set");
        Assert.Null(XMLUtility.DeserialiseInfo<System.Collections.ObjectModel.ObservableCollection<Rule>>(file));
    }
}
