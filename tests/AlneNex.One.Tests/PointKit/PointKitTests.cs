using System.Globalization;
using AlneNex.One.PointKit;
using AlneNex.One.PointKit.Enums;
using AlneNex.One.PointKit.Models;
using AlneNex.One.PointKit.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using netDxf;
using Support;
using Xunit;

namespace AlneNex.One.Tests.PointKit;

[Collection(RevitSession.Name)]
public class PointKitTests
{
    private static readonly (float X, float Y, float Z)[] Scan =
    {
        (0f, 0f, 0f), (1.5f, 2f, 3f), (4.25f, 0.5f, 6f), (8f, 8f, 9.5f), (2f, 7f, 1f)
    };

    private static readonly XYZ Low = new XYZ(-100, -100, -100);
    private static readonly XYZ High = new XYZ(100, 100, 100);

    [Fact]
    public void Pts_and_xyz_files_import_as_clouds_and_export_back_to_the_same_points()
    {
        var model = new PointKitModel();
        var pts = PointKitModel.WriteFile("scan.pts", new[] { Scan.Length.ToString() }
            .Concat(Scan.Select(p => $"{PointKitModel.Number(p.X)} {PointKitModel.Number(p.Y)} {PointKitModel.Number(p.Z)} 255 0 0")).ToArray());
        var xyz = PointKitModel.WriteFile("scan.xyz", Scan.Select(p => $"{PointKitModel.Number(p.X)},{PointKitModel.Number(p.Y)},{PointKitModel.Number(p.Z)}").ToArray());

        foreach (var (file, writer, extension) in new[] { (pts, "WritePtsFile", ".pts"), (xyz, "WriteXYZFile", ".xyz") })
        {
            var cloud = model.Import(file);
            Assert.Equal(PointKitModel.Coordinates(Scan), model.ReadInBox(cloud, Low, High));

            var exported = Path.Combine(PointKitModel.TempFolder(), "export" + extension);
            model.View.SetSectionBox(new BoundingBoxXYZ { Min = Low, Max = High });
            var points = ExportPointReader.Instance.GetPoints(cloud, ExportPointReader.Instance.CreatePointCloudFilterBySection(cloud), 0.01, 90000);
            Assert.True(PointKitModel.Write(writer, exported, points, cloud));

            var reimported = model.Import(exported);
            Assert.Equal(PointKitModel.Coordinates(Scan), model.ReadInBox(reimported, Low, High));
        }
    }

    [Fact]
    public void A_pts_export_on_a_comma_decimal_system_reads_back_as_the_same_points()
    {
        var model = new PointKitModel();
        var cloud = model.Import(XyzFile());
        model.View.SetSectionBox(new BoundingBoxXYZ { Min = Low, Max = High });
        var points = cloud.GetPoints(ExportPointReader.Instance.CreatePointCloudFilterBySection(cloud), 0.01, 90000);
        var file = Path.Combine(PointKitModel.TempFolder(), "scan.pts");
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.True(PointKitModel.Write("WritePtsFile", file, points, cloud));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        Assert.Equal(PointKitModel.Coordinates(Scan), model.ReadInBox(model.Import(file), Low, High));
    }

    [Fact]
    public void The_export_reads_only_the_points_inside_the_section_box_and_keeps_their_colour()
    {
        var model = new PointKitModel();
        var cloud = model.Import(PointKitModel.WriteFile("scan.pts", new[] { Scan.Length.ToString() }
            .Concat(Scan.Select(p => $"{PointKitModel.Number(p.X)} {PointKitModel.Number(p.Y)} {PointKitModel.Number(p.Z)} 10 20 30")).ToArray()));

        var inside = model.ReadInBox(cloud, new XYZ(1, 0, 0), new XYZ(5, 5, 7));
        var points = cloud.GetPoints(ExportPointReader.Instance.CreatePointCloudFilterBySection(cloud), 0.01, 100);

        Assert.Equal(PointKitModel.Coordinates((1.5f, 2f, 3f), (4.25f, 0.5f, 6f)), inside);
        Assert.All(points, p => Assert.Equal(10 | 20 << 8 | 30 << 16, p.Color));
        Assert.All(points, p => Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30), AutoCad.ToColor(p.Color)));
    }

    [Fact]
    public void A_dxf_export_reads_back_as_the_cloud_points_and_a_mesh_over_them()
    {
        var model = new PointKitModel();
        var cloud = model.Import(XyzFile());
        model.View.SetSectionBox(new BoundingBoxXYZ { Min = Low, Max = High });
        var points = cloud.GetPoints(ExportPointReader.Instance.CreatePointCloudFilterBySection(cloud), 0.01, 90000);
        var file = Path.Combine(PointKitModel.TempFolder(), "scan.dxf");

        Assert.True(PointKitModel.Write("WriteDXFFile", file, points, cloud, exportMesh: true));

        var drawing = DxfDocument.Load(file);
        var insert = Assert.Single(drawing.Entities.Inserts);
        Assert.Equal("Point Cloud", insert.Layer.Name);
        var read = insert.Block.Entities.OfType<netDxf.Entities.Point>().Select(p => ((float)p.Position.X, (float)p.Position.Y, (float)p.Position.Z));
        Assert.Equal(PointKitModel.Coordinates(Scan), PointKitModel.Coordinates(read.ToArray()));
        // Five points in general position in plan give four triangles, each corner one of the points.
        var faces = drawing.Entities.Faces3D.ToList();
        Assert.Equal(4, faces.Count);
        Assert.All(faces, f => Assert.Contains(PointKitModel.Coordinates(Scan), p => p == ((float)f.FirstVertex.X, (float)f.FirstVertex.Y, (float)f.FirstVertex.Z)));
    }

    [Fact]
    public void Select_between_levels_cuts_the_cloud_to_the_band_between_the_two_levels_and_their_offsets()
    {
        var model = new PointKitModel();
        model.AddLevel("Level 2", 5);
        model.AddLevel("Level 1", 0);
        var cloud = model.Import(XyzFile());
        SelectionState.ClearSelection();
        LevelwiseSelectionEvent.Initialize();
        var viewModel = new LevelwiseSelectionViewModel(new List<PointCloudInstance> { cloud });
        var closed = false;
        viewModel.CloseAction = () => closed = true;

        Assert.Equal(new[] { "Level 1", "Level 2" }, viewModel.Levels.Select(l => l.Name));
        viewModel.FirstLevelOffset = 0.5;
        viewModel.NextLevelOffset = 1.5;
        viewModel.SelectCommand.Execute(null);

        Assert.True(closed);
        Assert.True(LevelwiseSelectionEvent.HandlerInstance.IsSelectionDone);
        Assert.Equal(PointKitModel.Coordinates((2f, 7f, 1f), (1.5f, 2f, 3f), (4.25f, 0.5f, 6f)), PointKitModel.Selected(cloud));
        Assert.Equal(SelectionOperation.SELECT_BETWEEN_LEVELS, Assert.Single(SelectionState.SavedSelections).CurrentOperationPerformed);
    }

    [Fact]
    public void Undo_redo_and_reset_walk_the_selection_states_and_their_buttons_follow()
    {
        var model = new PointKitModel();
        model.AddLevel("Level 1", 0);
        model.AddLevel("Level 2", 5);
        var cloud = model.Import(XyzFile());
        SelectionState.ClearSelection();
        var lower = PointKitModel.Coordinates((0f, 0f, 0f), (2f, 7f, 1f), (1.5f, 2f, 3f));
        var upper = PointKitModel.Coordinates((1.5f, 2f, 3f), (4.25f, 0.5f, 6f), (8f, 8f, 9.5f));
        Assert.False(model.IsAvailable("UndoAvailableIfOpenDoc"));

        model.SelectBetween(0, 0, cloud);
        model.SelectBetween(2, 5, cloud);
        Assert.Equal(upper, PointKitModel.Selected(cloud));
        Assert.True(model.IsAvailable("UndoAvailableIfOpenDoc"));
        Assert.False(model.IsAvailable("RedoAvailableIfOpenDoc"));

        Assert.Equal(Result.Succeeded, model.RunCommand("AlneNex.One.PointKit.UndoCommand"));
        Assert.Equal(lower, PointKitModel.Selected(cloud));
        Assert.True(model.IsAvailable("RedoAvailableIfOpenDoc"));

        model.RunCommand("AlneNex.One.PointKit.UndoCommand");
        Assert.Empty(PointKitModel.Selected(cloud));
        Assert.False(model.IsAvailable("UndoAvailableIfOpenDoc"));

        model.RunCommand("AlneNex.One.PointKit.RedoCommand");
        model.RunCommand("AlneNex.One.PointKit.RedoCommand");
        Assert.Equal(upper, PointKitModel.Selected(cloud));
        Assert.False(model.IsAvailable("RedoAvailableIfOpenDoc"));

        Assert.True(model.IsAvailable("ResetAvailableIfOpenDoc"));
        Assert.Equal(Result.Succeeded, model.RunCommand("AlneNex.One.PointKit.Core.ExternalCommands.ResetCommand"));
        Assert.Null(cloud.GetSelectionFilter());
        Assert.False(model.IsAvailable("ResetAvailableIfOpenDoc"));
        Assert.False(model.IsAvailable("UndoAvailableIfOpenDoc"));
    }

    [Fact]
    public void Undo_and_redo_take_back_and_redo_a_selection_over_two_clouds_whole()
    {
        var model = new PointKitModel();
        model.AddLevel("Level 1", 0);
        model.AddLevel("Level 2", 5);
        var first = model.Import(XyzFile());
        var second = model.Import(XyzFile());
        SelectionState.ClearSelection();
        var lower = PointKitModel.Coordinates((0f, 0f, 0f), (2f, 7f, 1f), (1.5f, 2f, 3f));
        var upper = PointKitModel.Coordinates((1.5f, 2f, 3f), (4.25f, 0.5f, 6f), (8f, 8f, 9.5f));

        model.SelectBetween(0, 0, first, second);
        model.SelectBetween(2, 5, first, second);
        model.RunCommand("AlneNex.One.PointKit.UndoCommand");
        Assert.All(new[] { first, second }, c => Assert.Equal(lower, PointKitModel.Selected(c)));

        model.RunCommand("AlneNex.One.PointKit.RedoCommand");
        Assert.All(new[] { first, second }, c => Assert.Equal(upper, PointKitModel.Selected(c)));
    }

    [Fact]
    public void A_new_selection_after_an_undo_drops_the_undone_steps()
    {
        var model = new PointKitModel();
        model.AddLevel("Level 1", 0);
        model.AddLevel("Level 2", 5);
        var cloud = model.Import(XyzFile());
        SelectionState.ClearSelection();

        model.SelectBetween(0, 0, cloud);
        model.RunCommand("AlneNex.One.PointKit.UndoCommand");
        model.SelectBetween(2, 5, cloud);
        model.RunCommand("AlneNex.One.PointKit.RedoCommand");

        Assert.Empty(SelectionState.RedoSelections);
        Assert.Equal(PointKitModel.Coordinates((1.5f, 2f, 3f), (4.25f, 0.5f, 6f), (8f, 8f, 9.5f)), PointKitModel.Selected(cloud));
    }

    [Fact]
    public void Show_hide_shows_the_hidden_clouds_first_and_then_hides_them_all()
    {
        var model = new PointKitModel();
        var first = model.Import(XyzFile());
        var second = model.Import(XyzFile());
        model.View.HideElements(new List<ElementId> { second.Id });

        Assert.Equal(Result.Succeeded, model.RunCommand("AlneNex.One.PointKit.Core.ExternalCommands.HideCommand"));
        Assert.False(first.IsHidden(model.View));
        Assert.False(second.IsHidden(model.View));

        model.RunCommand("AlneNex.One.PointKit.Core.ExternalCommands.HideCommand");
        Assert.True(first.IsHidden(model.View));
        Assert.True(second.IsHidden(model.View));
        Assert.True(model.IsAvailable("ShowHideAvailableIfOpenDoc"));
        Assert.False(model.IsAvailable("AvailableIfOpenDoc"));
    }

    [Fact]
    public void Select_points_makes_a_new_cloud_of_the_points_in_the_picked_box_and_selects_it()
    {
        var model = new PointKitModel();
        var cloud = model.Import(XyzFile());
        model.UiDoc.Selection.PickedBoxes.Enqueue(new PickedBox(new XYZ(5, 5, 0), new XYZ(1, 0, 0)));

        Assert.Equal(Result.Succeeded, model.RunCommand("AlneNex.One.PointKit.PreciseSelect"));

        var created = model.Doc.AllElements.OfType<PointCloudInstance>().Last();
        Assert.NotEqual(cloud.Id, created.Id);
        Assert.Equal(PointKitModel.Coordinates((1.5f, 2f, 3f), (4.25f, 0.5f, 6f)), model.ReadInBox(created, Low, High));
        Assert.Equal(created.Id, Assert.Single(model.UiDoc.Selection.GetElementIds()));

        // Without a box (the pick cancelled), no cloud is made.
        var count = model.Doc.AllElements.OfType<PointCloudInstance>().Count();
        Assert.Equal(Result.Cancelled, model.RunCommand("AlneNex.One.PointKit.PreciseSelect"));
        Assert.Equal(count, model.Doc.AllElements.OfType<PointCloudInstance>().Count());
    }

    [Fact]
    public void A_malformed_line_is_reported_and_read_as_far_as_it_parses_and_a_bad_count_loads_nothing()
    {
        var model = new PointKitModel();
        var shown = TaskDialog.Shown.Count;

        var cloud = model.Import(PointKitModel.WriteFile("scan.pts", "3", "1 2 3", "4 oops 6", "7 8 9"));

        Assert.Equal(PointKitModel.Coordinates((1f, 2f, 3f), (4f, 0f, 0f), (7f, 8f, 9f)), model.ReadInBox(cloud, Low, High));
        Assert.Contains(TaskDialog.Shown.Skip(shown), m => m.StartsWith("Error: ") && m.Contains("oops"));

        shown = TaskDialog.Shown.Count;
        var empty = model.Import(PointKitModel.WriteFile("scan.pts", "three", "1 2 3"));
        Assert.Empty(model.ReadInBox(empty, Low, High));
        Assert.Single(TaskDialog.Shown.Skip(shown));
    }

    [Fact]
    public void A_dxf_imported_from_a_project_goes_into_a_new_family_made_from_the_template()
    {
        var model = new PointKitModel();
        var templates = PointKitModel.TempFolder();
        File.WriteAllText(Path.Combine(templates, "Metric Generic Model.rft"), "template");
        model.UiApp.Application.FamilyTemplatePath = templates;
        var drawing = new DxfDocument();
        drawing.Entities.Add(new netDxf.Entities.Point(new Vector3(1, 2, 3)));
        var dxf = Path.Combine(PointKitModel.TempFolder(), "survey.dxf");
        drawing.Save(dxf);

        AlneNex.One.PointKit.Core.Helpers.EventsManager.PrepareImport(model.Doc);
        var import = IdlePointCloudEventHandler.Instance;
        import.FileNamePath = dxf;
        import.AssociatedPerFamilyName = "Metric Generic Model";
        import.PointCloudExternalEventRequest.Raise();

        // The success message is a WPF window, which does not open here; the import handles that
        // like any failure after the drawing is in.
        var family = model.UiApp.ActiveUIDocument.Document;
        Assert.True(family.IsFamilyDocument);
        Assert.StartsWith("survey(", family.Title);
        Assert.True(File.Exists(family.PathName));
        Assert.Equal("survey.dxf", Assert.Single(family.AllElements.OfType<ImportInstance>()).Name);

        // A template that is not there stops the import with a message.
        var shown = TaskDialog.Shown.Count;
        import.AssociatedPerFamilyName = "Missing Template";
        import.PointCloudExternalEventRequest.Raise();
        Assert.Single(TaskDialog.Shown.Skip(shown));
        Assert.Same(family, model.UiApp.ActiveUIDocument.Document);
    }

    [Fact]
    public void The_show_hide_button_answers_through_its_loader_proxy_for_project_documents_only()
    {
        var application = new UIControlledApplication(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()));
        application.ControlledApplication.LogFilename = Path.Combine(PointKitModel.TempFolder(), "journal.0001.txt");
        new AlneNex.Loader.Main().OnStartup(application);
        var uiApplication = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        var proxy = (IExternalCommandAvailability)Activator.CreateInstance(
            typeof(AlneNex.Loader.Main).Assembly.GetType("AlneNex.One.PointKit.RibbonHandler+ShowHideAvailableIfOpenDoc", throwOnError: true)!)!;

        Assert.False(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
        uiApplication.OpenDocument(new Document("Family1", isFamilyDocument: true));
        Assert.False(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
        uiApplication.OpenDocument(new Document("Project1"));
        Assert.True(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
    }

    private static string XyzFile() =>
        PointKitModel.WriteFile("scan.xyz", Scan.Select(p => $"{PointKitModel.Number(p.X)} {PointKitModel.Number(p.Y)} {PointKitModel.Number(p.Z)}").ToArray());
}
