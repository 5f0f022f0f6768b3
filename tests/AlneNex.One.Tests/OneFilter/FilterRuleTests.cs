using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.Tests.Start;
using Support;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The Filter tab: the document's category rows, a checked category's element tree (category, type,
// element), its elements kept or dropped by a parameter rule over the whole model, the active view
// or the current selection.
[Collection(RevitSession.Name)]
public class FilterRuleTests
{
    [Fact]
    public void A_category_row_of_the_document_filtered_by_a_parameter_rule_gives_its_passing_elements_over_model_view_and_selection()
    {
        var doc = new Document("Project1");
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var other = doc.Add(new ViewPlan { Name = "Level 2" });
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var thick = doc.Add(new WallType { Name = "Generic 300", Category = walls });
        var thin = doc.Add(new WallType { Name = "Generic 100", Category = walls });
        Element Wall(string name, ElementId type, double width, View owner = null)
        {
            var wall = doc.Add(new Element { Name = name, Category = walls, TypeId = type, OwnerViewId = owner?.Id ?? ElementId.InvalidElementId });
            wall.AddParameter(new Parameter("Width", StorageType.Double, width));
            return wall;
        }
        var w1 = Wall("W1", thick.Id, 300);
        var w2 = Wall("W2", thick.Id, 250.5, other);
        Wall("W3", thin.Id, 100);
        doc.Add(new Element { Name = "D1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Doors), OwnerViewId = other.Id });
        var uiDoc = new UIApplication(new RevitApplication()).OpenDocument(doc);
        uiDoc.ActiveView = plan;
        uiDoc.Selection.SetElementIds(new List<ElementId> { w2.Id });

        var rows = Utils.InitMarkShareParameter(doc);
        var wallRow = rows.Single(r => r.Id == walls.Id.Value);
        var tree = Utils.CollectElementsIfCategories(doc, new List<CategoryCollection> { wallRow }, null).Single();
        var selected = CategoryFilters.GetSelectedElementIds(uiDoc);
        CategoryFilters.RefreshElementState(uiDoc, rows, selected, true, true);
        CategoryFilters.InitSelectionBlocksForCategories(uiDoc, new List<CustomItem> { tree }, selected, true, true, null);
        var rule = new ParameterInfo { Name = "Width" };
        var types = CustomItem.CollectLeafItems(tree, null);
        foreach (var element in types.SelectMany(t => t.Children))
        {
            element.IsEnabled = element.HasParameter(rule) && element.CheckParamValue(rule, ParamValueFilters.IsGreaterThan, "200");
        }

        Assert.Equal(new[] { (true, true), (false, false) }, rows.OrderBy(r => r.Id != walls.Id.Value).Select(r => (r.CurrentFilter.IsInActiveView, r.CurrentFilter.IsSelectedInView)));
        Assert.Equal(new[] { "Generic 100", "Generic 300" }, types.Select(t => t.Name).OrderBy(n => n));
        var thickRow = types.Single(t => t.TypeElement.Id == thick.Id);
        Assert.Equal(new[] { w1.Id, w2.Id }, thickRow.GetElementIds(false, false));
        Assert.Equal(new[] { w1.Id }, thickRow.GetElementIds(true, false));
        Assert.Equal(new[] { w2.Id }, thickRow.GetElementIds(false, true));
        Assert.Empty(types.Single(t => t.TypeElement.Id == thin.Id).GetElementIds(false, false));
        Assert.Equal(new[] { "100", "250.5", "300" }, FilterCollectionCache.GetValues(types, rule, ParameterFilterTypes.Instance));
    }

    [Fact]
    public void A_number_rule_with_no_number_typed_keeps_no_element_of_value_zero()
    {
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var type = doc.Add(new WallType { Name = "Generic 0", Category = walls });
        var wall = doc.Add(new Element { Name = "W1", Category = walls, TypeId = type.Id });
        wall.AddParameter(new Parameter("Width", StorageType.Double, 0.0));
        var wallRow = Utils.InitMarkShareParameter(doc).Single(r => r.Id == walls.Id.Value);
        var tree = Utils.CollectElementsIfCategories(doc, new List<CategoryCollection> { wallRow }, null).Single();
        var element = CustomItem.CollectLeafItems(tree, null).Single().Children.Single();
        var rule = new ParameterInfo { Name = "Width" };

        Assert.True(element.CheckParamValue(rule, ParamValueFilters.Equals, "0"));
        Assert.False(element.CheckParamValue(rule, ParamValueFilters.Equals, ""));
    }
}
