using AlneNex.Revit.DataCollectors;
using AlneNex.Revit.DataCollectors.Models;
using Autodesk.Revit.DB;
using BrowserSupport;
using Xunit;

namespace AlneNex.One.Tests.Libraries;

public class BrowserTests
{
    [Fact]
    public void Names_order_naturally()
    {
        var names = new List<string> { "A10", "a2", "A1", "B" };

        names.Sort(new StringLogicalComparer());

        Assert.Equal(new[] { "A1", "a2", "A10", "B" }, names);
    }

    private static readonly Definition Discipline = new Parameter("Discipline", StorageType.String).Definition;
    private static readonly Definition Level = new Parameter("Level", StorageType.String).Definition;

    private static View AddView(Document doc, string name, string discipline = null, string level = null)
    {
        var view = doc.Add(new View { Name = name });
        view.AddParameter(new Parameter(BuiltInParameter.VIEW_NAME, StorageType.String, name));
        if (discipline != null) view.AddParameter(new Parameter(Discipline, StorageType.String, discipline));
        if (level != null) view.AddParameter(new Parameter(Level, StorageType.String, level));
        return view;
    }

    [Fact]
    public void Views_are_grouped_into_the_folders_of_the_browser_organization()
    {
        var doc = new Document();
        var organization = BrowserOrganization.GetCurrentBrowserOrganizationForViews(doc);
        organization.FolderParameterIds.AddRange(new[] { ((InternalDefinition)Discipline).Id, ((InternalDefinition)Level).Id });
        var views = new[]
        {
            AddView(doc, "Plan 10", "Architectural", "Level 1"),
            AddView(doc, "Plan 2", "Architectural", "Level 1"),
            AddView(doc, "Roof", "Architectural", "Level 10"),
            AddView(doc, "Beam", "Structural", "Level 1"),
            AddView(doc, "Loose", "", ""),
        };

        var tree = new ProjectBrowserServiceForViews(doc).GetBrowserTree(views);

        Assert.Equal(new[] { "", "Architectural", "Structural" }, tree.Nodes.Select(n => n.Name));
        var architectural = tree.Nodes[1];
        Assert.Equal(new[] { "Level 1", "Level 10" }, architectural.Children.Select(n => n.Name));
        Assert.Equal(new[] { "Plan 2", "Plan 10" }, architectural.Children[0].Children.Select(n => n.Name));
        Assert.Single(tree.Nodes[2].Children);
        Assert.Equal(new[] { "Loose", "Plan 2", "Plan 10", "Roof", "Beam" }, tree.GetLeaves().Select(l => l.Name));
        Assert.Same(views[1], tree.GetLeaves()[1].Value);
    }

    [Fact]
    public void A_view_outside_every_folder_is_listed_at_the_top()
    {
        var doc = new Document();
        var wall = doc.Add(new Element { Name = "Wall" });
        var views = new[] { AddView(doc, "B"), AddView(doc, "A") };
        var service = new ProjectBrowserServiceForViews(doc);

        var tree = service.GetBrowserTree(views);

        Assert.All(tree.Nodes, n => Assert.True(n.IsLeaf));
        Assert.Equal(2, tree.Nodes.Count);
        Assert.Empty(service.GetBrowserFolders(views[0].Id.Value));
        Assert.True(service.IsViewVisibleInBrowser(views[0].Id.Value));
        Assert.False(service.IsViewVisibleInBrowser(wall.Id.Value));
    }

    [Fact]
    public void Views_outside_every_folder_follow_the_configured_sorting_order()
    {
        var doc = new Document();
        var views = new[] { AddView(doc, "B"), AddView(doc, "C"), AddView(doc, "A") };

        var tree = new ProjectBrowserServiceForViews(doc).GetBrowserTree(views);

        Assert.Equal(new[] { "A", "B", "C" }, tree.Nodes.Select(n => n.Name));
    }
}
