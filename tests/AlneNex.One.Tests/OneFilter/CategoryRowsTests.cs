using System.Linq;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The category rows the Visualize tab lists: one row per model category holding its elements, over
// the whole model, the active view or the selection; a related category keeps its discipline tags,
// and a category that is not a model category is reported as unsupported.
[Collection(RevitSession.Name)]
public class CategoryRowsTests
{
    [Fact]
    public void Category_rows_hold_their_elements_over_model_view_and_selection_and_annotations_are_unsupported()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var slabEdges = new Category(new ElementId(-2001392L), "Slab Edges");
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var other = doc.Add(new ViewPlan { Name = "Level 2" });
        var w1 = doc.Add(new Element { Name = "W1", Category = walls });
        doc.Add(new Element { Name = "W2", Category = walls, OwnerViewId = other.Id });
        doc.Add(new Element { Name = "E1", Category = slabEdges });
        var note = doc.Add(new Element { Name = "N1", Category = Category.GetCategory(doc, BuiltInCategory.OST_TextNotes) });
        uiApp.OpenDocument(doc).ActiveView = plan;
        var provider = new CategoryProvider(doc);
        provider.Reset();

        var model = provider.GetCategoriesInWholeModel().Cast<CategoryViewModel>().ToList();
        var view = provider.GetCategoriesInActiveView().Cast<CategoryViewModel>().ToList();
        var selection = provider.GetCategoriesOfElements(new[] { w1, note }).Cast<CategoryViewModel>().ToList();

        Assert.Equal(new[] { 1, 2 }, model.OrderBy(r => r.CategoryId == walls.Id.Value).Select(r => r.Elements.Count));
        Assert.Equal(new[] { "1", "2" }, model.Single(r => r.CategoryId == slabEdges.Id.Value).CategoryType);
        Assert.Equal(new[] { "7" }, model.Single(r => r.CategoryId == walls.Id.Value).CategoryType);
        Assert.Equal(new[] { "W1" }, view.Single(r => r.CategoryId == walls.Id.Value).Elements.Select(e => e.Name));
        Assert.Equal(new[] { "W1" }, selection.Single().Elements.Select(e => e.Name));
        Assert.Equal(new[] { note.Category.Id }, provider.UnsupportedCategories.Select(c => c.Id));
    }

    [Fact]
    public void A_selection_left_after_one_of_its_elements_is_deleted_lists_only_the_remaining_rows()
    {
        var doc = new Document("Project1");
        var wall = doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
        var door = doc.Add(new Element { Name = "D1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Doors) });
        var provider = new CategoryProvider(doc);
        provider.Reset();
        provider.GetCategoriesOfElements(new[] { wall, door });
        using (var transaction = new Transaction(doc, "Delete"))
        {
            transaction.Start();
            doc.Delete(door.Id);
            transaction.Commit();
        }

        var selection = provider.GetCategoriesOfElements(new[] { wall }).Cast<CategoryViewModel>();

        Assert.Equal(new[] { "W1" }, selection.SelectMany(r => r.Elements).Select(e => e.Name));
    }
}
