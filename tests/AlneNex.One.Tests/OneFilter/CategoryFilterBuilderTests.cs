using System.Linq;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The category table the Selections & Rule filters tabs key by category id (CommonViewModel.Init):
// one entry per id, tagged with its discipline groups and named after the document's category;
// -1 (elements without a category) stays unnamed.
[Collection(RevitSession.Name)]
public class CategoryFilterBuilderTests
{
    [Fact]
    public void Builder_gives_one_named_tagged_entry_per_category_id()
    {
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);

        var byId = new CategoryFilterBuilder(doc).GetCategoriesDictionary().ToDictionary(c => c.CategoryId);

        Assert.Equal(walls.Name, byId[walls.Id.Value].Name);
        Assert.Equal(new[] { "1", "2", "6" }, byId[walls.Id.Value].CategoryType);
        Assert.Null(byId[-1].Name);
        Assert.Equal(new[] { "7" }, byId[-1].CategoryType);
    }
}
