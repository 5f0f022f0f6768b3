using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsManager.Enums;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.OneFilter;

// The Filter tab's jobs on the model: isolate and hide of the filtered elements in the active view
// (and the reset that ends them), saving them as a selection, and the colour reset of the active view or
// of the views ticked in the Visualize tab's views dialog.
[Collection(RevitSession.Name)]
public class FilterJobsTests
{
    [Fact]
    public void Isolate_keeps_only_the_chosen_elements_in_the_active_view_and_the_reset_brings_the_rest_back()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var w1 = doc.Add(new Element { Name = "W1", Category = walls });
        var w2 = doc.Add(new Element { Name = "W2", Category = walls });
        var uiDoc = uiApp.OpenDocument(doc);
        uiDoc.ActiveView = plan;

        new HideIsolateHandler(new List<ElementId> { w1.Id }, false, HideIsolateType.Isolate).Execute(uiApp);
        Assert.True(SelectionLabels.IsIsolated(uiDoc));
        Assert.True(plan.IsElementVisible(w1));
        Assert.False(plan.IsElementVisible(w2));

        new HideIsolateHandler(new List<ElementId> { w1.Id }, true, HideIsolateType.Isolate).Execute(uiApp);
        Assert.False(SelectionLabels.IsIsolated(uiDoc));
        Assert.True(plan.IsElementVisible(w2));

        new HideIsolateHandler(new List<ElementId> { w1.Id }, false, HideIsolateType.Hide).Execute(uiApp);
        Assert.False(plan.IsElementVisible(w1));
        Assert.True(plan.IsElementVisible(w2));
    }

    [Fact]
    public void Saving_the_filtered_elements_as_a_selection_writes_a_selection_filter_through_the_shared_event_and_lists_it()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var w1 = doc.Add(new Element { Name = "W1", Category = walls });
        uiApp.OpenDocument(doc);
        SharedEvent.Initialize();

        // What Save as Selection runs once the name dialog is confirmed.
        var info = SelectionLabels.SaveSelectionSet("Walls to check", new List<ElementId> { w1.Id });

        var saved = new FilteredElementCollector(doc).OfClass(typeof(SelectionFilterElement)).Cast<SelectionFilterElement>().Single();
        Assert.Equal("Walls to check", saved.Name);
        Assert.Equal(new[] { w1.Id }, saved.GetElementIds());
        Assert.Contains(info, SelectionInfo.SavedSelections);
        Assert.Equal(new[] { "Walls to check" }, SelectionLabels.GetLinkedSelections(doc).Select(s => s.Name));
    }

    [Fact]
    public void Resetting_the_active_view_clears_the_colour_overrides_of_its_elements()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var w1 = doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
        var uiDoc = uiApp.OpenDocument(doc);
        uiDoc.ActiveView = plan;
        plan.SetElementOverrides(w1.Id, new OverrideGraphicSettings().SetProjectionLineColor(new Color(255, 0, 0)));
        var reset = new ResetOverridesHandler();

        reset.Execute(uiApp);

        Assert.True(reset.Success);
        Assert.False(plan.GetElementOverrides(w1.Id).ProjectionLineColor.IsValid);
    }

    // The views dialog in reset mode hands its ticked views to the reset job on the shared event (the
    // dialog's view model and progress window are WPF).
    [Fact]
    public void Resetting_the_views_ticked_in_the_views_dialog_clears_their_colour_overrides_and_leaves_the_other_views()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var level1 = doc.Add(new ViewPlan { Name = "Level 1" });
        var level2 = doc.Add(new ViewPlan { Name = "Level 2" });
        var w1 = doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
        uiApp.OpenDocument(doc).ActiveView = level2;
        SharedEvent.Initialize();
        var red = new OverrideGraphicSettings().SetProjectionLineColor(new Color(255, 0, 0));
        level1.SetElementOverrides(w1.Id, red);
        level2.SetElementOverrides(w1.Id, red);
        var reset = new ResetOverridesHandler { Views = new List<ViewElement> { new ViewElement(level1) } };

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, reset);
        SharedEvent.EventHandler.Raise();

        Assert.True(reset.Success);
        Assert.False(level1.GetElementOverrides(w1.Id).ProjectionLineColor.IsValid);
        Assert.True(level2.GetElementOverrides(w1.Id).ProjectionLineColor.IsValid);
    }
}
