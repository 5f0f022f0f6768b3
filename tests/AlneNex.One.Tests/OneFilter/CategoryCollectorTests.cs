using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Services;
using AlneNex.One.Tests.Start;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Contains tab's collector: the containers of a type (tiny ones dropped), the categories of the document and of
// the active view, cached until Reset.
[Collection(RevitSession.Name)]
public class CategoryCollectorTests
{
    [Fact]
    public void Containers_of_a_type_leave_out_the_tiny_ones_and_the_document_and_view_categories_are_rebuilt_after_reset()
    {
        var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        RevitService.CurrentUIApplication = uiApp;
        var doc = new Document("Project1");
        var rooms = Category.GetCategory(doc, BuiltInCategory.OST_Rooms);
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        Room Room(string name, double area) => doc.Add(new Room { Name = name, Category = rooms, Area = area });
        Room("Tiny", 0.00005);
        Room("Edge", 0.0001);
        var office = Room("Office", 0.0002);
        var wall = doc.Add(new Element { Name = "W1", Category = walls });
        var plan = doc.Add(new View(ViewType.FloorPlan) { Name = "Plan" });
        plan.HideElements(new[] { wall.Id });
        uiApp.OpenDocument(doc);
        doc.ActiveView = plan;

        var collector = new CategoryCollector(doc);
        collector.Reset();

        Assert.Equal(new[] { office.Id }, collector.GetElementsOfCategory(BuiltInCategory.OST_Rooms).Select(e => e.Id));
        Assert.Equal(new[] { rooms.Id.Value, walls.Id.Value }.OrderBy(i => i), collector.GetCategoriesInActiveDoc().Select(c => c.CategoryId).OrderBy(i => i));
        Assert.Equal(new[] { rooms.Id.Value }, collector.GetCategoriesInActiveView().Select(c => c.CategoryId));

        doc.Add(new Element { Name = "F1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Floors) });
        Assert.Equal(2, collector.GetCategoriesInActiveDoc().Count);
        collector.Reset();
        Assert.Equal(3, collector.GetCategoriesInActiveDoc().Count);
    }
}
