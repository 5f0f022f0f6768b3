using AlneNex.One.Revit.SectionBox;
using AlneNex.One.Revit.SectionBox.Enums;
using AlneNex.One.Revit.SectionBox.Models;
using AlneNex.One.Revit.SectionBox.Services;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlneNex.One.Tests.Libraries;

public class SectionBoxTests : IDisposable
{
    private readonly Document doc = new();
    private readonly UIApplication app = new(new Autodesk.Revit.ApplicationServices.Application());
    private readonly UIDocument uiDoc;
    private readonly View3D view;

    public SectionBoxTests()
    {
        uiDoc = app.OpenDocument(doc);
        view = doc.Add(new View3D { Name = "{3D}" });
        view.AddParameter(new Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE, StorageType.Integer, 0));
    }

    public void Dispose() => SectionBoxSettings.Current = new SectionBoxSettings();

    private Element Box(XYZ min, XYZ max) => doc.Add(new Element { Name = "E", BoundingBox = new BoundingBoxXYZ { Min = min, Max = max } });

    private static void AssertPoint(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual), $"{expected} != {actual}");

    [Fact]
    public void The_box_is_fitted_around_the_elements_with_the_padding_and_the_view_shown()
    {
        var settings = new SectionBoxSettings
        {
            SelectedView = view, Buffer = 0.5,
            SelectedElements = new List<Element> { Box(new XYZ(0, 0, 0), new XYZ(1, 1, 1)), Box(new XYZ(2, 2, 2), new XYZ(3, 4, 5)) }
        };

        new SectionBoxService(settings, false, null, false).Execute(app);

        var box = view.GetSectionBox();
        Assert.True(view.IsSectionBoxActive);
        AssertPoint(new XYZ(-0.5, -0.5, -0.5), box.Min);
        AssertPoint(new XYZ(3.5, 4.5, 5.5), box.Max);
        Assert.True(settings.IsEnabeled);
        Assert.Same(view, uiDoc.ActiveView);
    }

    [Fact]
    public void A_thin_selection_is_widened_to_the_least_size_and_can_go_to_a_duplicate_view()
    {
        SectionBoxSettings.Current = new SectionBoxSettings { Buffer = 2 };
        var settings = new SectionBoxSettings { SelectedView = view, SelectedElements = new List<Element> { Box(new XYZ(0, 0, 1), new XYZ(4, 4, 1)) } };

        new SectionBoxService(settings, true, "Cropped", false).Execute(app);

        Assert.NotSame(view, settings.SelectedView);
        Assert.Equal("Cropped", settings.SelectedView.Name);
        Assert.False(view.IsSectionBoxActive);
        var box = settings.SelectedView.GetSectionBox();
        AssertPoint(new XYZ(0, 0, 0), box.Min);
        AssertPoint(new XYZ(4, 4, 2), box.Max);
    }

    [Fact]
    public void A_single_curve_element_gets_a_box_along_its_curve()
    {
        var beam = doc.Add(new Element { Name = "Beam", Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0))) });
        beam.Geometry.Add(new Solid { BoundingBox = new BoundingBoxXYZ { Min = new XYZ(-0.5, 0, 0), Max = new XYZ(0.5, 10, 1) } });
        var settings = new SectionBoxSettings { SelectedView = view, SelectedElements = new List<Element> { beam } };

        new SectionBoxService(settings, false, null, false).Execute(app);

        var box = view.GetSectionBox();
        AssertPoint(XYZ.BasisY, box.Transform.BasisX);
        AssertPoint(XYZ.BasisZ, box.Transform.BasisZ);
        AssertPoint(new XYZ(0, -0.5, 0), box.Min);
        AssertPoint(new XYZ(10, 0.5, 1), box.Max);
    }

    [Fact]
    public void Nothing_to_fit_is_a_selection_error()
    {
        var deleted = Box(XYZ.Zero, new XYZ(1, 1, 1));
        using (var t = new Transaction(doc, "delete")) { t.Start(); doc.Delete(deleted.Id); t.Commit(); }

        var none = Assert.Throws<SelectionException>(() => new SectionBoxService(new SectionBoxSettings { SelectedView = view }, false, null, false).Execute(app));
        var gone = Assert.Throws<SelectionException>(() => new SectionBoxService(new SectionBoxSettings { SelectedView = view, SelectedElements = new List<Element> { deleted } }, false, null, false).Execute(app));

        Assert.Equal(SelectionErrorTypes.NoElementsSelected, none.ErrorType);
        Assert.Equal(SelectionErrorTypes.NoValidElementsSelected, gone.ErrorType);
        Assert.False(view.IsSectionBoxActive);
    }

    [Fact]
    public void The_toggle_switches_an_active_box_off()
    {
        uiDoc.ActiveView = view;
        view.AddParameter(new Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE, StorageType.Integer, 1));

        new SectionBoxToggleService().Execute(app);

        Assert.Equal(0, view.get_Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE).AsInteger());
    }
}
