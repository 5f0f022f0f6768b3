using System.Linq;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The Rule Filters tab: a view filter's row lists the elements of the filter's categories that pass
// its rule, over the whole model or the active view.
[Collection(RevitSession.Name)]
public class RuleFilterItemTests
{
    [Fact]
    public void A_rule_filter_row_lists_the_elements_of_its_categories_passing_its_rule_in_the_model_or_the_view()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var doors = Category.GetCategory(doc, BuiltInCategory.OST_Doors);
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var other = doc.Add(new ViewPlan { Name = "Level 2" });
        doc.Add(new Element { Name = "W1", Category = walls });
        doc.Add(new Element { Name = "W2", Category = walls, OwnerViewId = other.Id });
        doc.Add(new Element { Name = "D1", Category = doors });
        var filter = ParameterFilterElement.Create(doc, "Walls", new[] { walls.Id });
        plan.AddFilter(filter.Id);
        var uiDoc = uiApp.OpenDocument(doc);
        uiDoc.ActiveView = plan;
        SelectionItem.Reset();

        var inModel = new RuleBasedFiltersItem(uiDoc, filter, false);
        var inView = new RuleBasedFiltersItem(uiDoc, filter, true);
        inModel.PopulateElements();
        inView.PopulateElements();

        Assert.Equal("Walls", inModel.Label);
        Assert.True(inModel.IsInActiveView);
        Assert.Equal(new[] { "W1", "W2" }, inModel.Elements.Select(e => e.Name));
        Assert.Equal(new[] { "W1" }, inView.Elements.Select(e => e.Name));
    }
}
