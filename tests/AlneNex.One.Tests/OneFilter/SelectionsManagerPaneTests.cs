using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.Views.Dockable;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The Selections Manager pane lists the model's rule-based filters; the monitors keep it in step.
[Collection(RevitSession.Name)]
public class SelectionsManagerPaneTests
{
    [Fact]
    public void The_pane_list_follows_filters_added_renamed_and_deleted_when_Revit_is_idle()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = ParameterFilterElement.Create(doc, "Walls", new List<ElementId>());
        var uiDoc = uiApp.OpenDocument(doc);
        var filters = new RuleBasedFiltersViewModel();
        filters.Initialize(uiDoc);
        SelectionsManagerPane.Filters = filters;
        SelectionsManagerPane.Document = doc;
        string message = null;
        // The add-in's command (the loader holds a proxy of the same full name).
        var monitor = (IExternalCommand)System.Activator.CreateInstance(
            typeof(SelectionsManagerPane).Assembly.GetType("SelectionsManager.Commands.MonitorOnIdlingCommand", true)!)!;
        Assert.Equal(Result.Succeeded, monitor.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));

        var doors = ParameterFilterElement.Create(doc, "Doors", new List<ElementId>());
        walls.Name = "Walls 2";
        using (var t = new Transaction(doc, "delete"))
        {
            t.Start();
            doc.Delete(doors.Id);
            ParameterFilterElement.Create(doc, "Floors", new List<ElementId>());
            t.Commit();
        }
        uiApp.RaiseIdling();

        Assert.Equal(new[] { "Walls 2", "Floors", "NewSelection" }, filters.Items.Select(i => i.Text));
    }

    [Fact]
    public void A_view_of_another_document_rebuilds_the_pane_list_on_that_document()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var first = new Document("Project1");
        ParameterFilterElement.Create(first, "Walls", new List<ElementId>());
        var filters = new RuleBasedFiltersViewModel();
        filters.Initialize(uiApp.OpenDocument(first));
        SelectionsManagerPane.Filters = filters;
        SelectionsManagerPane.Document = first;
        var second = new Document("Project2");
        ParameterFilterElement.Create(second, "Doors", new List<ElementId>());
        var plan = second.Add(new ViewPlan { Name = "Level 1" });
        string message = null;
        var monitor = (IExternalCommand)System.Activator.CreateInstance(
            typeof(SelectionsManagerPane).Assembly.GetType("SelectionsManager.Commands.MonitorOnViewActivatedCommand", true)!)!;
        monitor.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());

        uiApp.ActivateView(plan);

        Assert.Same(second, SelectionsManagerPane.Document);
        Assert.Equal(new[] { "Doors", "NewSelection" }, filters.Items.Select(i => i.Text));
    }
}
