using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.OneFilter;

// Saved selections: kept in the model as selection filter elements and read back as list rows.
[Collection(RevitSession.Name)]
public class SavedSelectionTests
{
    [Fact]
    public void A_saved_then_updated_selection_is_read_back_by_name_with_its_elements_in_the_active_view()
    {
        var uiApp = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("OneFilterSelections").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var plan = doc.Add(new ViewPlan { Name = "Level 1" });
        var other = doc.Add(new ViewPlan { Name = "Level 2" });
        var w1 = doc.Add(new Element { Name = "W1", Category = walls });
        var w2 = doc.Add(new Element { Name = "W2", Category = walls });
        var detail = doc.Add(new Element { Name = "D1", Category = walls, OwnerViewId = other.Id });
        var uiDoc = uiApp.OpenDocument(doc);
        uiDoc.ActiveView = plan;
        var info = new SelectionInfo { Name = "Level 1 walls" };

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, new SaveSelectionCommand { CurrentSelectionInfo = info, SelectedElements = new List<ElementId> { w1.Id } });
        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, new UpdateSelectionCommand { CurrentSelectionInfo = info, SelectedElements = new List<ElementId> { w2.Id, detail.Id } });
        SharedEvent.EventHandler.Raise();

        var saved = new FilteredElementCollector(doc).OfClass(typeof(SelectionFilterElement)).Cast<SelectionFilterElement>().Single();
        Assert.Equal(saved.Id.Value, info.Id);
        SelectionItem.Reset();
        var row = new SavedSelectionItem(uiDoc, info, isActiveView: true);
        row.PopulateElements();
        Assert.Equal("Level 1 walls", row.Label);
        Assert.Equal(new[] { "W2" }, row.Elements.Select(e => e.Name));
    }

    // The Selections tab's tree: a row's check box runs the row's Selected command.
    [Fact]
    public void Ticking_a_saved_selection_in_the_tab_hands_it_with_its_elements_to_the_tab_and_unticking_takes_it_back()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var doc = new Document("Project1");
        var w1 = doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
        var saved = SelectionFilterElement.Create(doc, "Walls to check");
        saved.SetElementIds(new List<ElementId> { w1.Id });
        var uiDoc = uiApp.OpenDocument(doc);
        uiDoc.ActiveView = doc.Add(new ViewPlan { Name = "Level 1" });
        SelectionItem.Reset();
        var row = new SavedSelectionItem(uiDoc, saved, isActiveView: false);
        var received = new List<(Context, SelectionItem)>();
        EventAggregator.Instance.Subscribe<SelectionItem>(received, i => received.Add((Context.SelectionItemChecked, i)), Context.SelectionItemChecked);
        EventAggregator.Instance.Subscribe<SelectionItem>(received, i => received.Add((Context.SelectionItemUnChecked, i)), Context.SelectionItemUnChecked);

        row.IsSelected = true;
        row.Commands["Selected"].Execute(null);
        row.IsSelected = false;
        row.Commands["Selected"].Execute(null);
        EventAggregator.Instance.Unsubscribe<SelectionItem>(received, Context.SelectionItemChecked);
        EventAggregator.Instance.Unsubscribe<SelectionItem>(received, Context.SelectionItemUnChecked);

        Assert.Equal(new[] { (Context.SelectionItemChecked, (SelectionItem)row), (Context.SelectionItemUnChecked, row) }, received);
        Assert.Equal(new[] { "W1" }, row.Elements.Select(e => e.Name));
    }
}
