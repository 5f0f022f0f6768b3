using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.Commons;

/// <summary>
/// A legend drawn for a set of values through the legend progress window's path: the drawing inputs
/// go to a VisualizationExternalEvent queued on the add-in's shared external event, which draws them
/// into the legend view in one transaction. (The cells' filled regions go through a WPF 3D vector
/// offset that cannot run here; the texts and lines carry the values.)
/// </summary>
[Collection(RevitSession.Name)]
public class LegendTests
{
    private static DrawingInput Text(string value, int row, bool bold = false) => new()
    {
        TypeName = InputTypes.Text,
        Value = value,
        RowIndex = row,
        TextXPosition = 12,
        TextYPosition = -12 * row,
        CellFont = new FontInfo { Size = 10, IsBold = bold },
    };

    private static (UIDocument uiDoc, View legend) LegendSession()
    {
        var uiApplication = new UIApplication(new RevitApplication());
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        var document = new Document("Project1");
        var textType = document.Add(new TextNoteType { Name = "Arial 2.5mm" });
        textType.AddParameter(new Parameter(BuiltInParameter.TEXT_SIZE, StorageType.Double, 0.0082));
        var legend = document.Add(new View(ViewType.Legend) { Name = "Wall legend" });
        // The drawing of the legend's previous version, which an update replaces.
        document.Add(new TextNote { Text = "old", OwnerViewId = legend.Id, Category = Category.GetCategory(document, BuiltInCategory.OST_TextNotes) });
        return (uiApplication.OpenDocument(document), legend);
    }

    [Fact]
    public void Legend_for_a_set_of_values_is_drawn_into_the_legend_view_on_the_shared_event()
    {
        var (uiDoc, legend) = LegendSession();
        var longValue = new string('x', 150);
        var inputs = new List<DrawingInput>
        {
            Text("Fire rating", 1, bold: true),
            Text("60 min", 2),
            Text("90 min", 3),
            Text(longValue, 4),
            new() { TypeName = InputTypes.Line, Point1 = 0, Point2 = -18, Point3 = 48, Point4 = -18, FillBackgroundColor = System.Drawing.Color.Red },
        };
        var progress = new List<int>();
        var finished = 0;
        var legendEvent = new VisualizationExternalEvent(uiDoc, inputs, "Wall legend", 50, false, GeneralFunction.GetService<ICustomLogger>())
        {
            UpdatedLegendView = legend,
        };
        legendEvent.SetName("ReOrdering_CreateLegend");
        legendEvent.ReadProgress += progress.Add;
        legendEvent.TaskFinished += () => finished++;

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, legendEvent);
        SharedEvent.EventHandler.Raise();

        var document = uiDoc.Document;
        var notes = new FilteredElementCollector(document).OfClass(typeof(TextNote)).Cast<TextNote>().Where(n => n.OwnerViewId == legend.Id).ToList();
        Assert.Equal(new[] { "Fire rating", "60 min", "90 min", new string('x', 99) + "..." }, notes.Select(n => n.Text));
        Assert.True(new XYZ(1, -1, 0).IsAlmostEqualTo(notes[0].Coord));
        // Each text takes the text type of its font, made once from the document's first one.
        var boldType = (TextNoteType)document.GetElement(notes[0].TypeId);
        Assert.Equal("Arial 10pt Bold", boldType.Name);
        Assert.Equal(10 / 72.0 / 12.0, boldType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 9);
        Assert.Equal(notes[1].TypeId, notes[2].TypeId);
        var line = new FilteredElementCollector(document).OfClass(typeof(DetailCurve)).Cast<DetailCurve>().Single(c => c.OwnerViewId == legend.Id);
        Assert.Equal(4.0, ((LocationCurve)line.Location).Curve.Length, 9);
        Assert.Equal(255, legend.GetElementOverrides(line.Id).ProjectionLineColor.Red);
        Assert.Equal(50, legend.Scale);
        Assert.Equal("Wall legend", legend.Name);
        Assert.Equal(100, progress.Last());
        Assert.Equal(1, finished);
        // The document may be worked on again once the legend is drawn.
        Assert.Null(ActiveDocumentHandler.Instance.DocumentValidator);
    }

    [Fact]
    public void A_failing_text_item_is_skipped_and_the_legend_still_reports_its_end()
    {
        var (uiDoc, legend) = LegendSession();
        var inputs = new List<DrawingInput> { new() { TypeName = InputTypes.Text, Value = "no font" }, Text("60 min", 1) };
        var finished = 0;
        var legendEvent = new VisualizationExternalEvent(uiDoc, inputs, "Wall legend", 50, false, null) { UpdatedLegendView = legend };
        legendEvent.SetName("OneFilter_CreateLegend");
        legendEvent.TaskFinished += () => finished++;

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, legendEvent);
        SharedEvent.EventHandler.Raise();

        var notes = new FilteredElementCollector(uiDoc.Document).OfClass(typeof(TextNote)).Cast<TextNote>().Where(n => n.OwnerViewId == legend.Id);
        Assert.Equal(new[] { "60 min" }, notes.Select(n => n.Text));
        Assert.Equal(1, finished);
    }
}
