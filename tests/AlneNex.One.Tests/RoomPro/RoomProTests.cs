using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.QuickViews.Models;
using AlneNex.One.QuickViews.Models.Profile;
using AlneNex.One.Tests.Start;
using AlneNex.RoomPro;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.ViewModels;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.RoomPro;

/// <summary>
/// The room views tool as its window drives it: the view model queues the work on the add-in's
/// shared external event, which makes the views of the picked rooms in the stand-in document.
/// </summary>
[Collection(RevitSession.Name)]
public class RoomProTests
{
    private readonly Document doc = new("Project1");
    private readonly Level level;
    private readonly ViewPlan plan;
    private readonly Room office;

    public RoomProTests()
    {
        var app = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneRoomPro").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        app.OpenDocument(doc);
        // The session's callout defaults, which the settings window replaces when it stores new ones.
        Support.CalloutUserSettingsHolder.Settings = new CalloutUserSettings();
        level = Level.Create(doc, 10);
        doc.Add(new ViewFamilyType { Name = "Building Section", ViewFamily = ViewFamily.Section });
        doc.Add(new ViewFamilyType { Name = "Interior Elevation", ViewFamily = ViewFamily.Elevation });
        var floorPlan = doc.Add(new ViewFamilyType { Name = "Floor Plan", ViewFamily = ViewFamily.FloorPlan });
        plan = ViewPlan.Create(doc, floorPlan.Id, level.Id);
        office = AddRoom("101", "Office", new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0), new XYZ(0, 10, 0));
    }

    private Room AddRoom(string number, string name, params XYZ[] corners)
    {
        var boundary = corners.Select((c, i) => new BoundarySegment(Line.CreateBound(c, corners[(i + 1) % corners.Length]), ElementId.InvalidElementId)).ToList();
        return doc.Add(new Room
        {
            Name = name, Number = number, Area = 200, LevelId = level.Id, Location = new LocationPoint(corners[0]),
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Rooms), Boundary = new List<IList<BoundarySegment>> { boundary }
        });
    }

    private MainWindowViewModel Pick(params Room[] rooms)
    {
        ApplicationAgent.Instance.Initialize(doc);
        var viewModel = new MainWindowViewModel(doc);
        viewModel.SelectedElements = viewModel.SpatialElements.Where(e => rooms.Any(r => r.Id.Value == e.Id)).ToList();
        return viewModel;
    }

    private List<ViewSection> Views(ViewType type) => doc.AllElements.OfType<ViewSection>().Where(v => v.ViewType == type).ToList();

    private static void AssertPoint(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual, 1e-6), $"{expected} != {actual}");

    [Fact]
    public void A_room_gets_four_elevations_on_one_marker_named_by_the_compass_rule()
    {
        var viewModel = Pick(office);
        viewModel.CreateElevationOrSection = true;
        viewModel.SectionSettings.SectionViewSettings.SectionOrElevation = SectionOrElevation.Elevation;
        viewModel.SectionSettings.SectionViewSettings.UseOneMarker = true;
        viewModel.SectionSettings.SectionNamingConfigurationSettings.DoCardinal = true;
        viewModel.SectionSettings.SectionNamingConfigurationSettings.CardinalDirectionNamingSettings.IncludeIntercardinalDirections = false;

        viewModel.CreateViews();

        var elevations = Views(ViewType.Elevation);
        Assert.Equal(new[] { "101 Office - N", "101 Office - E", "101 Office - S", "101 Office - W" }, elevations.Select(v => v.Name));
        // Each looks from inside the room at its side: the north one looks north (the view direction points back at the viewer).
        AssertPoint(-XYZ.BasisY, elevations[0].ViewDirection);
        AssertPoint(-XYZ.BasisX, elevations[1].ViewDirection);
        var marker = Assert.Single(doc.AllElements.OfType<ElevationMarker>());
        AssertPoint(new XYZ(10, 5, 10), ((LocationPoint)marker.Location).Point);
        Assert.Equal(4, marker.CurrentViewCount);
        var room = new MainWindowViewModel(doc).SpatialElements.Single();
        Assert.Equal(ViewStatus.Created, room.SectionElevationStatus);
        Assert.Equal(4, room.ViewCount);
    }

    [Fact]
    public void Sections_are_cut_in_front_of_each_side_and_counted_around_the_room_from_the_start_direction()
    {
        var viewModel = Pick(office);
        viewModel.CreateElevationOrSection = true;
        var settings = viewModel.SectionSettings;
        settings.SectionViewSettings.SectionOrElevation = SectionOrElevation.Section;
        settings.SectionViewSettings.SectionHeightReference = SectionHeightReference.Absolute;
        settings.SectionViewSettings.AbsoluteSectionHeight = 9;
        settings.SectionNamingConfigurationSettings.DoCardinal = false;
        settings.SectionNamingConfigurationSettings.CountStyle = CountStyle.Alphabet;
        settings.SectionNamingConfigurationSettings.StartValue = "A";
        settings.SectionNamingConfigurationSettings.Direction = SortingDirections.East;
        settings.SectionNamingConfigurationSettings.ClockOrder = ClockOrder.Anticlockwise;
        settings.SectionNamingConfigurationSettings.NamingParameters = new List<NamingParameter> { new("Sec") };
        settings.SectionNamingConfigurationSettings.Separator = "-";

        viewModel.CreateViews();
        // A second run replaces the room's views instead of adding to them.
        viewModel.CreateViews();

        var sections = Views(ViewType.Section);
        Assert.Equal(new[] { "Sec-B", "Sec-A", "Sec-D", "Sec-C" }, sections.Select(v => v.Name));
        var north = sections[0];
        var view = settings.SectionViewSettings;
        AssertPoint(new XYZ(10, 10 - view.DistanceBeforeBoundary, 10), north.CropBox.Transform.Origin);
        AssertPoint(-XYZ.BasisY, north.ViewDirection);
        AssertPoint(new XYZ(-10 - view.OffsetLeft, -view.OffsetBottom, -(view.DistanceBeforeBoundary + view.FarClipOffset)), north.CropBox.Min);
        AssertPoint(new XYZ(10 + view.OffsetRight, 9, 0), north.CropBox.Max);
        Assert.Equal(100, north.Scale);
    }

    [Fact]
    public void A_callout_is_drawn_on_the_rooms_plan_around_its_boundary()
    {
        var viewModel = Pick(office);
        viewModel.CreateCallout = true;
        viewModel.CreateElevationOrSection = false;
        var callout = viewModel.CalloutSettings.CalloutViewSettings;
        callout.OffsetFromBoundary = 1;
        callout.CallOutShape = (int)CallOutShape.AlignedWithRoomBoundary;

        viewModel.CreateViews();

        var view = Assert.Single(doc.AllElements.OfType<ViewSection>());
        Assert.Equal("101 Office - " + LangDictQV.CallOut, view.Name);
        AssertPoint(new XYZ(-1, -1, 10), view.CropBox.Min);
        AssertPoint(new XYZ(21, 11, 10), view.CropBox.Max);
        var shape = Assert.Single(view.GetCropRegionShapeManager().GetCropShape()).ToList();
        AssertPoint(new XYZ(-1, -1, 0), shape[0].GetEndPoint(0));
        AssertPoint(new XYZ(21, 11, 0), shape[2].GetEndPoint(0));
        Assert.Equal(ViewStatus.Created, new MainWindowViewModel(doc).SpatialElements.Single().CallOutStatus);
    }

    [Fact]
    public void Settings_kept_by_the_settings_windows_are_read_back_from_the_project()
    {
        var viewModel = Pick(office);
        var sections = new SectionsSettingsViewModel(viewModel.SectionSettings, ApplicationAgent.Instance.DataManager.ModelData);
        sections.ViewTab.SectionOrElevation = SectionOrElevation.Elevation;
        sections.ViewTab.OffsetLeft = 2.5;
        sections.NamingTab.DoCardinal = true;
        sections.NamingTab.CardinalDirections.NorthDirection.Value = "Nord";
        sections.ParametersTab.AddParameter("Title on Sheet");
        sections.ParametersTab.Parameters[0].ParameterValue = "Interior";
        var callouts = new CalloutsSettingsViewModel(viewModel.CalloutSettings, ApplicationAgent.Instance.DataManager.ModelData);
        callouts.ViewTab.Scale = 20;
        callouts.NamingTab.AddText("CO");

        Assert.True(sections.Apply());
        Assert.True(callouts.Apply());
        viewModel.SaveSectionSettings(sections.Result);
        viewModel.SaveCalloutSettings(callouts.Result);

        var read = new MainWindowViewModel(doc);
        Assert.Equal(SectionOrElevation.Elevation, read.SectionSettings.SectionViewSettings.SectionOrElevation);
        Assert.Equal(2.5, read.SectionSettings.SectionViewSettings.OffsetLeft);
        Assert.Equal("Building Section", read.SectionSettings.SectionViewSettings.SectionType);
        Assert.True(read.SectionSettings.SectionNamingConfigurationSettings.DoCardinal);
        Assert.Equal("Nord", read.SectionSettings.SectionNamingConfigurationSettings.CardinalDirectionNamingSettings.NorthValue);
        var parameter = Assert.Single(read.SectionSettings.ParametersSettings.ParameterSettingInfos);
        Assert.Equal(("Title on Sheet", "Interior"), (parameter.ParameterName, parameter.ParameterValue));
        Assert.Equal(20, read.CalloutSettings.CalloutViewSettings.Scale);
        Assert.Equal("CO", Assert.Single(read.CalloutSettings.NamingConfigurationSettings.NamingParameters).Name);
    }

    [Fact]
    public void The_settings_start_from_the_saved_defaults_and_refuse_what_a_view_name_cant_hold()
    {
        var viewModel = Pick(office);
        var fresh = viewModel.SectionSettings.SectionViewSettings;
        Assert.Equal((SectionOrElevation.Section, 100, ViewDetailLevel.Medium), (fresh.SectionOrElevation, fresh.Scale, (ViewDetailLevel)fresh.ViewDetailLevel));
        Assert.Equal((0.328084, 0.656168, 3.28084), (fresh.OffsetLeft, fresh.FarClipOffset, fresh.AbsoluteSectionHeight));
        Assert.Equal(20, viewModel.CalloutSettings.CalloutViewSettings.Scale);

        var sections = new SectionsSettingsViewModel(viewModel.SectionSettings, ApplicationAgent.Instance.DataManager.ModelData);
        sections.ViewTab.OffsetRight = -1;
        Assert.Contains(LangDictQV.ValueCanBeNeg, sections.ViewTab.GetErrors(nameof(SectionViewTabViewModel.OffsetRight)).Cast<object>().Select(e => e.ToString()).Single());
        Assert.False(sections.Apply());
        sections.ViewTab.OffsetRight = 1;

        sections.NamingTab.StartValue = "B";
        Assert.True(sections.NamingTab.HasErrors);
        sections.NamingTab.CountStyle = CountStyle.Alphabet;
        Assert.False(sections.NamingTab.HasErrors);

        // A compass value with a colon counts only once the tab has loaded, and only while compass names are on.
        sections.NamingTab.CardinalDirections.EastDirection.Value = "E:1";
        Assert.False(sections.NamingTab.CardinalDirections.HasErrors);
        sections.NamingTab.CardinalDirections.SetLoaded(true);
        Assert.True(sections.NamingTab.CardinalDirections.HasErrors);
        Assert.True(sections.Apply());
        sections.NamingTab.DoCardinal = true;
        Assert.False(sections.Apply());
    }

    [Fact]
    public void A_room_with_no_boundary_is_reported_and_gets_no_views()
    {
        var unbounded = doc.Add(new Room { Name = "Store", Number = "102", Area = 5, LevelId = level.Id, Location = new LocationPoint(XYZ.Zero), Category = Category.GetCategory(doc, BuiltInCategory.OST_Rooms) });
        var viewModel = Pick(unbounded, office);
        viewModel.CreateElevationOrSection = true;
        viewModel.CreateCallout = true;
        viewModel.SectionSettings.ParametersSettings.ParameterSettingInfos.Add(new ParameterSettingInfo { ParameterName = "Missing", ParameterValue = "x" });
        var reported = new List<Tuple<string, string>>();
        viewModel.ErrorsReported += reported.AddRange;

        viewModel.CreateViews();

        Assert.Equal(2, reported.Count(r => r.Item1.StartsWith("102 Store") && r.Item2 == LangDictQV.CantCreateViews));
        Assert.Equal(4, reported.Count(r => r.Item1.StartsWith("101 Office") && r.Item2 == string.Format(LangDictQV.ParameterDelete, "Missing")));
        Assert.Equal(5, doc.AllElements.OfType<ViewSection>().Count());
        Assert.Equal(ViewStatus.NotCreated, new MainWindowViewModel(doc).SpatialElements.Single(e => e.Number == "102").SectionElevationStatus);
    }

    [Fact]
    public void A_linked_room_gets_its_views_in_the_host_where_the_link_puts_it_and_they_are_kept_on_the_link()
    {
        var linked = new Document("Linked");
        var linkedLevel = Level.Create(linked, 10.2);
        var corners = new[] { new XYZ(0, 0, 0), new XYZ(4, 0, 0), new XYZ(4, 3, 0), new XYZ(0, 3, 0) };
        linked.Add(new Room
        {
            Name = "Lab", Number = "L1", Area = 12, LevelId = linkedLevel.Id, Location = new LocationPoint(XYZ.Zero),
            Category = Category.GetCategory(linked, BuiltInCategory.OST_Rooms),
            Boundary = new List<IList<BoundarySegment>> { corners.Select((c, i) => new BoundarySegment(Line.CreateBound(c, corners[(i + 1) % 4]), ElementId.InvalidElementId)).ToList() }
        });
        var link = doc.Add(new RevitLinkInstance { Name = "Linked.rvt", LinkDocument = linked, Category = Category.GetCategory(doc, BuiltInCategory.OST_RvtLinks) });
        link.SetTransform(Transform.CreateTranslation(new XYZ(100, 0, 0)));
        ApplicationAgent.Instance.Initialize(doc);
        var viewModel = new MainWindowViewModel(doc);
        viewModel.SelectedElements = viewModel.SpatialElements.Where(e => e.Number == "L1").ToList();
        viewModel.CreateCallout = true;
        viewModel.CreateElevationOrSection = false;

        viewModel.CreateViews();

        // Drawn on the plan of the host level nearest the linked level, around the room moved by the link.
        var callout = Assert.Single(doc.AllElements.OfType<ViewSection>());
        AssertPoint(new XYZ(100, 0, 10), callout.CropBox.Min);
        AssertPoint(new XYZ(104, 3, 10), callout.CropBox.Max);
        Assert.Empty(linked.AllElements.OfType<View>());
        var room = new MainWindowViewModel(doc).SpatialElements.Single(e => e.Number == "L1");
        Assert.True(room.IsLinked);
        Assert.Equal(ViewStatus.Created, room.CallOutStatus);
    }

    [Fact]
    public void One_marker_for_a_room_that_isnt_rectangular_falls_back_to_a_marker_per_side()
    {
        var hall = AddRoom("103", "Hall", new XYZ(0, 20, 0), new XYZ(10, 20, 0), new XYZ(10, 25, 0), new XYZ(5, 25, 0), new XYZ(5, 30, 0), new XYZ(0, 30, 0));
        var viewModel = Pick(hall);
        viewModel.CreateElevationOrSection = true;
        viewModel.SectionSettings.SectionViewSettings.SectionOrElevation = SectionOrElevation.Elevation;
        viewModel.SectionSettings.SectionViewSettings.UseOneMarker = true;
        var reported = new List<Tuple<string, string>>();
        viewModel.ErrorsReported += reported.AddRange;

        viewModel.CreateViews();

        Assert.Equal(LangDictQV.ElevationSingleMarkerFallback, Assert.Single(reported).Item2);
        Assert.Equal(4, doc.AllElements.OfType<ElevationMarker>().Count());
        Assert.Equal(4, Views(ViewType.Elevation).Count);
    }

    [Fact]
    public void A_view_filter_whose_ticked_items_count_nothing_selects_item_three_by_item_and_by_index()
    {
        var filter = new ViewFilters();
        filter.OnBeginLoad(filter, [new(1, "Architectural"), new(2, "Structural"), new(3, "Mechanical")], "All");

        filter.ChangeInFilter(filter);

        Assert.Same(filter.Items[3], filter.SelectedItem);
        Assert.Same(filter.SelectedItem, filter.Items[filter.SelectedIndex]);
        Assert.False(filter.Items[0].IsEnabled);
    }
}
