using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.OneFilter;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Views.Dockable;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The Selections Manager pane lists the model's rule-based filters, the monitors keep it in step, and
// a picked row is handed on to the filter window.
[Collection(RevitSession.Name)]
public class SelectionsManagerPaneTests
{
    /// <summary>
    /// The add-in's command (the loader holds a proxy of the same full name) run as Revit runs it
    /// once the licence check has passed (the licence stand-in refuses every check).
    /// </summary>
    private static Result RunBehindLicence(string fullName, UIApplication uiApp)
    {
        var command = (ExternalCommandBase)Activator.CreateInstance(typeof(SelectionsManagerPane).Assembly.GetType(fullName, true)!)!;
        typeof(ExternalCommandBase).GetField("_uiApp", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(command, uiApp);
        return command.Execute();
    }

    [Fact]
    public void A_filter_picked_with_the_window_closed_waits_for_the_Rule_Filters_tab_the_opening_window_switches_to()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var walls = ParameterFilterElement.Create(doc, "Walls", new List<ElementId>());
        var filters = new RuleBasedFiltersViewModel();
        filters.Initialize(uiApp.OpenDocument(doc));
        // What listens to the picks: the window's view model (it switches tabs) and the Rule Filters tab (it checks the filter).
        var window = new List<(Context, int)>();
        var ruleFiltersTab = new List<int>();
        EventAggregator.Instance.Subscribe<int>(window, i => window.Add((Context.SelectionPassedFromSelectionsManager, i)), Context.SelectionPassedFromSelectionsManager);
        EventAggregator.Instance.Subscribe<int>(window, i => window.Add((Context.FilterPassedFromSelectionsManager, i)), Context.FilterPassedFromSelectionsManager);

        InitViewModel.IsInitialized = false;
        filters.PassSelection(filters.Items[0]);
        Assert.Empty(window);
        // The window opens: its view model switches to the waiting pick's tab, built only then, which takes the pick.
        InitViewModel.IsInitialized = true;
        PendingSelection.Waiting?.Apply();
        EventAggregator.Instance.Subscribe<int>(ruleFiltersTab, ruleFiltersTab.Add, Context.FilterPassedFromSelectionsManager);
        PendingSelection.Take(Context.FilterPassedFromSelectionsManager)?.Apply();
        // With the window open, the new-selection row switches it to the Selections tab at once.
        filters.PassSelection(filters.Items[1]);
        InitViewModel.IsInitialized = false;
        PendingSelection.Drop();
        EventAggregator.Instance.Unsubscribe<int>(window, Context.SelectionPassedFromSelectionsManager);
        EventAggregator.Instance.Unsubscribe<int>(window, Context.FilterPassedFromSelectionsManager);
        EventAggregator.Instance.Unsubscribe<int>(ruleFiltersTab, Context.FilterPassedFromSelectionsManager);

        var wallsId = (int)walls.Id.Value;
        Assert.Equal(new[] { wallsId }, ruleFiltersTab);
        Assert.Equal(new[] { (Context.FilterPassedFromSelectionsManager, wallsId), (Context.FilterPassedFromSelectionsManager, wallsId), (Context.SelectionPassedFromSelectionsManager, 1) }, window);
    }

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
        Assert.Equal(Result.Succeeded, RunBehindLicence("SelectionsManager.Commands.MonitorOnIdlingCommand", uiApp));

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
        RunBehindLicence("SelectionsManager.Commands.MonitorOnViewActivatedCommand", uiApp);

        uiApp.ActivateView(plan);

        Assert.Same(second, SelectionsManagerPane.Document);
        Assert.Equal(new[] { "Doors", "NewSelection" }, filters.Items.Select(i => i.Text));
    }
}
