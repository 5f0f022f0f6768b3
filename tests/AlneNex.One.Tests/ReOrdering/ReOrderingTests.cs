using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;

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
