using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using System.Collections.ObjectModel;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.SheetGen;

/// <summary>
/// The view manager's pending rows applied to the document by its job on the add-in's dispatcher, as
/// its Apply and Delete queue them. The document holds the floor plans "Level 1" (with a text note
/// drawn in it and a "Comments" value) and "Level 2", the 3D view "{3D}" and the drafting view "Notes".
/// </summary>
[Collection(RevitSession.Name)]
public class ViewManagerTests : IDisposable
{
    private readonly Document doc = new("Project1");
    private readonly View level1;
    private readonly ObservableCollection<ViewManagerView> views;

    public ViewManagerTests()
    {
        var uiApplication = new UIApplication(new RevitApplication());
        RevitService.CurrentUIApplication = uiApplication;
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        level1 = doc.Add(new View(ViewType.FloorPlan) { Name = "Level 1" });
        level1.AddParameter(new Parameter("Comments", StorageType.String, "ground"));
        doc.Add(new TextNote { Text = "north", OwnerViewId = level1.Id });
        doc.Add(new View(ViewType.FloorPlan) { Name = "Level 2" }).AddParameter(new Parameter("Comments", StorageType.String, ""));
        doc.Add(new View(ViewType.ThreeD) { Name = "{3D}" });
        doc.Add(new View(ViewType.DraftingView) { Name = "Notes" });
        uiApplication.OpenDocument(doc).ActiveView = doc.AllElements.OfType<View>().Single(v => v.Name == "{3D}");
        DocumentAccessProvider.Instance.Init(uiApplication);
        ParametersManagerService.Reset();
        ParameterValuesCacheService.Reset();
        views = new(ViewCacheFilters.GetViews(doc).Select(v => new ViewManagerView(v) { CurrentState = UpdateStates.Updated }));
    }

    public void Dispose() => ParametersManagerService.Reset();

    private ViewManagerView Row(string name) => views.Single(v => v.ViewName == name);

    private ObservableCollection<Report> Apply(List<ViewManagerView> rows)
    {
        ObservableCollection<Report> reports = null;
        var job = new ManageViewsEvent { ViewsToManage = rows, Views = views, ViewTemplates = [] };
        job.TaskFinished += (_, _, r) => reports = r;
        ExternalEventDispatcher.Instance.AddHandler(job);
        ExternalEventDispatcher.ExternalEvent.Raise();
        return reports;
    }

    [Fact]
    public void A_renamed_view_a_copy_with_detailing_and_a_trashed_view_are_applied_to_the_document()
    {
        var comments = ParametersManagerService.Instance.AllViewParameters.Single(p => p.Name == "Comments");
        var level1Row = Row("Level 1");
        var value = new ViewParameterModel(comments);
        value.SetValue(level1.LookupParameter("Comments"), comments, level1Row);
        level1Row.AddParameter(value);
        var copy = level1Row.Clone();
        copy.CurrentState = UpdateStates.ToDuplicate;
        copy.ViewDuplicateOptionType = ViewDuplicateOption.WithDetailing;
        copy.ViewName = "Level 1 - Copy 001";
        level1Row.UpdateName("North");
        level1Row.SetParameterValue(value, "north wing");
        var level2Row = Row("Level 2");
        level2Row.CurrentState = UpdateStates.ToTrash;

        var reports = Apply([level1Row, copy, level2Row]);

        Assert.Empty(reports);
        Assert.Equal(("North", "north wing"), (level1.Name, level1.LookupParameter("Comments").AsString()));
        var made = (View)doc.GetElement(copy.MainViewId);
        Assert.Equal(("Level 1 - Copy 001", "ground"), (made.Name, made.LookupParameter("Comments").AsString()));
        Assert.Equal("north", Assert.Single(doc.AllElements.OfType<TextNote>(), n => n.OwnerViewId == made.Id).Text);
        Assert.DoesNotContain(doc.AllElements.OfType<View>(), v => v.Name == "Level 2");
        Assert.All([level1Row, copy], r => Assert.Equal(UpdateStates.Updated, r.CurrentState));
    }

    /// <summary>
    /// The view template cell is enabled for a view and its combo lists the view templates the
    /// cache holds; a pick sets the row's value, as the cell's binding does.
    /// </summary>
    [Fact]
    public void A_view_template_picked_in_a_view_row_marks_it_changed_and_is_assigned_to_the_view_when_the_changes_are_applied()
    {
        var plan = doc.Add(new View(ViewType.FloorPlan) { Name = "Architectural Plan", IsTemplate = true });
        level1.AddParameter(new Parameter(BuiltInParameter.VIEW_TEMPLATE, StorageType.ElementId, ElementId.InvalidElementId));
        var viewTemplate = ParametersManagerService.Instance.AllViewParameters.Single(p => p.IsViewTemplate());
        var row = Row("Level 1");
        var value = new ViewParameterModel(viewTemplate);
        row.AddParameter(value);
        value.SetValue(level1.get_Parameter(BuiltInParameter.VIEW_TEMPLATE), viewTemplate, row);
        Assert.True(row.IsViewTemplateEnabled);

        value.Value = ParameterValuesCacheService.GetCachedValues(value.Type).Single(v => v.StringValue == "Architectural Plan");
        var reports = Apply(views.ToList());

        Assert.Empty(reports);
        Assert.Equal(plan.Id, level1.get_Parameter(BuiltInParameter.VIEW_TEMPLATE).AsElementId());
        Assert.Equal(UpdateStates.Updated, row.CurrentState);
    }

    /// <summary>
    /// The grid's name column ends an edit in the row's UpdateName, and the Apply button's Apply()
    /// hands every row of the views and templates to the job, which renames only the marked one.
    /// (Apply() itself can't run here: its Execute names the window, whose WPF assembly this machine
    /// lacks.)
    /// </summary>
    [Fact]
    public void A_name_typed_in_the_grid_is_applied_to_its_view_among_all_the_rows()
    {
        Row("Level 2").UpdateName("South");

        var reports = Apply(views.ToList());

        Assert.Empty(reports);
        Assert.Equal(["{3D}", "Level 1", "Notes", "South"], doc.AllElements.OfType<View>().Select(v => v.Name).Order());
        Assert.All(views, r => Assert.Equal(UpdateStates.Updated, r.CurrentState));
    }

    [Fact]
    public void A_drafting_view_proposed_as_a_dependent_copy_is_reported_and_stays_proposed()
    {
        var copy = Row("Notes").Clone();
        copy.CurrentState = UpdateStates.ToDuplicate;
        copy.ViewDuplicateOptionType = ViewDuplicateOption.AsDependent;
        copy.ViewName = "Notes - Copy 001";

        var reports = Apply([copy]);

        var report = Assert.IsType<FailedViewReport>(Assert.Single(reports));
        Assert.Equal("Notes - Copy 001", report.ViewName);
        Assert.Equal(UpdateStates.ToDuplicate, copy.CurrentState);
        Assert.DoesNotContain(doc.AllElements.OfType<View>(), v => v.Name == "Notes - Copy 001");
    }
}
