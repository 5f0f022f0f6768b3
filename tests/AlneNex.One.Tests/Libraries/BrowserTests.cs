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

    private static View AddView(Document doc, string name, string discipline = null, string level = null)
    {
        var view = doc.Add(new View { Name = name });
        view.AddParameter(new Parameter(BuiltInParameter.VIEW_NAME, StorageType.String, name));
        if (discipline != null) view.AddParameter(new Parameter("Discipline", StorageType.String, discipline));
        if (level != null) view.AddParameter(new Parameter("Level", StorageType.String, level));
        return view;
    }

    [Fact]
    public void Views_are_grouped_into_the_folders_of_the_browser_organization()
    {
        var doc = new Document();
        var organization = BrowserOrganization.GetCurrentBrowserOrganizationForViews(doc);
        organization.GroupBy.AddRange(new[] { "Discipline", "Level" });
        organization.Filter = e => e.Name != "Hidden";
        var views = new[]
        {
            AddView(doc, "Plan 10", "Architectural", "Level 1"),
            AddView(doc, "Plan 2", "Architectural", "Level 1"),
            AddView(doc, "Roof", "Architectural", "Level 10"),
            AddView(doc, "Beam", "Structural", "Level 1"),
            AddView(doc, "Loose"),
            AddView(doc, "Hidden", "Architectural", "Level 1"),
        };

        var tree = new ProjectBrowserServiceForViews(doc).GetBrowserTree(views);

        Assert.Equal(new[] { "Loose", "Architectural", "Structural" }, tree.Nodes.Select(n => n.Name));
        var architectural = tree.Nodes[1];
        Assert.Equal(new[] { "Level 1", "Level 10" }, architectural.Children.Select(n => n.Name));
        Assert.Equal(new[] { "Plan 2", "Plan 10" }, architectural.Children[0].Children.Select(n => n.Name));
        Assert.Single(tree.Nodes[2].Children);
        Assert.Equal(new[] { "Loose", "Plan 2", "Plan 10", "Roof", "Beam" }, tree.GetLeaves().Select(l => l.Name));
        Assert.Same(views[0], tree.GetLeaves()[2].Value);
    }

    [Fact]
    public void Browser_lookups_by_id_follow_the_organization()
    {
        var doc = new Document();
        var organization = BrowserOrganization.GetCurrentBrowserOrganizationForSheets(doc);
        organization.GroupBy.Add("Discipline");
        organization.Filter = e => e.Name != "Hidden";
        var sheet = doc.Add(new ViewSheet { Name = "Hidden" });
        sheet.AddParameter(new Parameter("Discipline", StorageType.String, "Electrical"));
        var service = new ProjectBrowserServiceForSheets(doc);

        Assert.Equal("Electrical", Assert.Single(service.GetBrowserFolders(sheet.Id.Value)).Name);
        Assert.False(service.IsViewVisibleInBrowser(sheet.Id.Value));
        Assert.Empty(service.GetBrowserTree(new[] { sheet }).Nodes);
    }
}
