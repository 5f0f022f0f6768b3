using AlneNex.Revit.SheetsAndViews;
using AlneNex.Revit.SheetsAndViews.Builders;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;
using Autodesk.Revit.DB;
using Xunit;

namespace AlneNex.One.Tests.Libraries;

public class SheetsAndViewsTests : IDisposable
{
    private readonly Document doc = new();
    private readonly Transaction transaction;

    public SheetsAndViewsTests()
    {
        transaction = new Transaction(doc, "test");
        transaction.Start();
    }

    public void Dispose() => transaction.Dispose();

    private FamilySymbol TitleBlockType() =>
        doc.Add(new FamilySymbol { Name = "A1", Category = Category.GetCategory(doc, BuiltInCategory.OST_TitleBlocks) });

    private ViewSheet Sheet() => ViewSheet.Create(doc, ElementId.InvalidElementId);

    private View PlanView(string name) => doc.Add(new View(ViewType.FloorPlan) { Name = name });

    private SheetLayoutService LayoutService() => new(doc, new ViewAuthorizingService(doc));

    [Fact]
    public void A_sheet_is_created_with_its_number_name_and_title_block_at_the_centre()
    {
        var settings = new CreateSheetSettingsBuilder().WithSheetName("Plans").WithSheetNumber("A101")
            .WithTitleBlockTypeId(TitleBlockType().Id.Value).WithTitleBlockCenter(new XYZ(1.5, 1, 0)).Build();

        var result = new SheetAuthoringService(doc, LayoutService()).CreateSheet(settings);

        Assert.True(result.IsSuccess);
        Assert.Equal(settings.Id, result.CorrelationId);
        var sheet = (ViewSheet)doc.GetElement(new ElementId(result.Value.SheetId));
        Assert.Equal(("A101", "Plans"), (sheet.SheetNumber, sheet.Name));
        Assert.Equal(("Plans", "A101"), (result.Value.SheetName, result.Value.SheetNumber));
        var titleBlock = Assert.Single(doc.AllElements.OfType<FamilyInstance>(), f => f.OwnerViewId == sheet.Id);
        Assert.True(((LocationPoint)titleBlock.Location).Point.IsAlmostEqualTo(new XYZ(1.5, 1, 0)));
    }

    [Fact]
    public void A_sheet_with_a_type_that_is_no_title_block_fails_with_the_requested_name()
    {
        var wall = doc.Add(new Element { Name = "Wall" });
        var settings = new CreateSheetSettings { SheetName = "Plans", SheetNumber = "A101", TitleBlockTypeId = wall.Id.Value };

        var result = new SheetAuthoringService(doc, LayoutService()).CreateSheet(settings);

        Assert.Equal(OperationStatus.Failed, result.Status);
        Assert.Equal((-1L, "Plans", "A101"), (result.Value.SheetId, result.Value.SheetName, result.Value.SheetNumber));
        Assert.Equal(ErrorCode.Unexpected, result.Error.Code);
        Assert.Contains("title block", result.Error.TechnicalMessage);
        Assert.Empty(doc.AllElements.OfType<ViewSheet>());
    }

    [Fact]
    public void A_view_is_duplicated_and_named_by_the_generator()
    {
        var view = PlanView("Level 1");
        var settings = new DuplicateViewSettings { DuplicateOption = DuplicateViewOption.WithDetailing, NameGenerator = name => name + " - Copy" };

        var result = new ViewAuthorizingService(doc).DuplicateView(view.Id.Value, settings);

        Assert.True(result.IsSuccess);
        Assert.Equal(settings.Id, result.CorrelationId);
        Assert.Equal(view.Id.Value, result.Value.OriginalViewId);
        Assert.Equal("Level 1 - Copy", doc.GetElement(new ElementId(result.Value.DuplicatedViewId)).Name);
    }

    [Fact]
    public void A_duplicate_option_the_view_refuses_fails_unless_a_valid_one_may_stand_in()
    {
        var service = new ViewAuthorizingService(doc);
        var primary = PlanView("Level 1");
        var dependent = (View)doc.GetElement(primary.Duplicate(ViewDuplicateOption.AsDependent));
        var asDependent = new DuplicateViewSettings { DuplicateOption = DuplicateViewOption.AsDependent };

        var refused = service.DuplicateView(dependent.Id.Value, asDependent);
        var sheetRefused = service.DuplicateView(Sheet().Id.Value, new DuplicateViewSettings());
        asDependent.UseValidDuplicateOptionIfInvalid = true;
        var fallback = service.DuplicateView(dependent.Id.Value, asDependent);

        Assert.Equal(OperationStatus.Failed, refused.Status);
        Assert.Equal(ErrorCode.DuplicateView_InvalidDuplicateOpt, refused.Error.Code);
        Assert.Equal(-1L, refused.Value.DuplicatedViewId);
        Assert.Equal(ErrorCode.DuplicateView_InvalidDuplicateOpt, sheetRefused.Error.Code);
        Assert.True(fallback.IsSuccess);
        Assert.Throws<ArgumentException>(() => service.DuplicateView(TitleBlockType().Id.Value, asDependent));
    }

    [Fact]
    public void A_view_is_placed_on_a_sheet_at_the_centre_with_its_rotation_and_label()
    {
        var sheet = Sheet();
        var view = PlanView("Level 1");
        var settings = new PlaceViewSettingsBuilder().WithCenter(new XYZ(1, 0.5, 0))
            .WithRotation(ViewOnSheetRotation.Clockwise).WithLabelLineLength(0.25).Build();

        var result = LayoutService().PlaceViewOnSheet(sheet.Id.Value, view.Id.Value, settings);

        Assert.True(result.IsSuccess);
        var viewport = Assert.Single(doc.AllElements.OfType<Viewport>());
        Assert.Equal(new PlaceViewResult(viewport.Id.Value, view.Id.Value, sheet.Id.Value), result.Value);
        Assert.True(viewport.GetBoxCenter().IsAlmostEqualTo(new XYZ(1, 0.5, 0)));
        Assert.Equal(ViewportRotation.Clockwise, viewport.Rotation);
        Assert.Equal(0.25, viewport.LabelLineLength);
        Assert.True(view.IsPlacedOnSheet());
    }

    [Fact]
    public void A_placed_view_is_refused_unless_auto_duplicate_places_a_copy()
    {
        var service = LayoutService();
        var view = PlanView("Level 1");
        service.PlaceViewOnSheet(Sheet().Id.Value, view.Id.Value, new PlaceViewSettings());
        var second = Sheet();

        var refused = service.PlaceViewOnSheet(second.Id.Value, view.Id.Value, new PlaceViewSettings());
        var copied = service.PlaceViewOnSheet(second.Id.Value, view.Id.Value, new PlaceViewSettingsBuilder()
            .EnableAutoDuplicate().WithDuplicateViewSettings(new DuplicateViewSettings { NameGenerator = n => n + " (2)" }).Build());

        Assert.Equal(ErrorCode.PlaceView_AlreadyPlaced, refused.Error.Code);
        Assert.Equal(-1L, refused.Value.PortElementId);
        Assert.True(copied.IsSuccess);
        Assert.Equal(second.Id.Value, copied.Value.SheetId);
        Assert.Equal("Level 1 (2)", doc.GetElement(new ElementId(copied.Value.ViewId)).Name);
        Assert.Equal(2, doc.AllElements.OfType<Viewport>().Count());
    }

    [Fact]
    public void Schedules_bad_viewport_types_and_bad_sheets_take_their_own_paths()
    {
        var service = LayoutService();
        var sheet = Sheet();
        var schedule = doc.Add(new ViewSchedule { Name = "Doors" });
        var notAType = PlanView("Not a type");

        var scheduled = service.PlaceViewOnSheet(sheet.Id.Value, schedule.Id.Value, new PlaceViewSettingsBuilder().WithCenter(new XYZ(2, 1, 0)).Build());
        var badType = service.PlaceViewOnSheet(sheet.Id.Value, PlanView("Level 1").Id.Value, new PlaceViewSettingsBuilder().WithViewportType(notAType.Id.Value).Build());

        var instance = Assert.Single(doc.AllElements.OfType<ScheduleSheetInstance>());
        Assert.Equal(new PlaceViewResult(instance.Id.Value, schedule.Id.Value, sheet.Id.Value), scheduled.Value);
        Assert.True(instance.Point.IsAlmostEqualTo(new XYZ(2, 1, 0)));
        Assert.Equal(OperationStatus.CompletedWithErrors, badType.Status);
        Assert.Equal(ErrorCode.PlaceView_InvalidViewportType, badType.Error.Code);
        Assert.NotEqual(-1L, badType.Value.PortElementId);
        Assert.Throws<ArgumentException>(() => service.PlaceViewOnSheet(notAType.Id.Value, schedule.Id.Value, new PlaceViewSettings()));
    }
    [Fact]
    public void A_sheet_is_duplicated_natively_or_rebuilt_when_revit_refuses()
    {
        var service = new SheetAuthoringService(doc, LayoutService());
        var reference = ViewSheet.Create(doc, TitleBlockType().Id);
        var view = PlanView("Level 1");
        LayoutService().PlaceViewOnSheet(reference.Id.Value, view.Id.Value, new PlaceViewSettingsBuilder().WithCenter(new XYZ(1, 1, 0)).Build());
        var settings = new DuplicateSheetSettings { SheetNumber = "A102", SheetName = "Copy", DuplicateOption = DuplicateSheetOption.DuplicateSheetWithViewsOnly };

        var native = service.DuplicateSheet(reference.Id.Value, settings);
        reference.IsPlaceholder = true;
        settings.SheetNumber = "A103";
        settings.DuplicateViewNameGenerator = n => n + " rebuilt";
        var rebuilt = service.DuplicateSheet(reference.Id.Value, settings);

        foreach (var (result, number) in new[] { (native, "A102"), (rebuilt, "A103") })
        {
            Assert.True(result.IsSuccess, result.Error?.ToString());
            Assert.Equal(settings.Id, result.CorrelationId);
            var sheet = (ViewSheet)doc.GetElement(new ElementId(result.Value.SheetId));
            Assert.Equal((number, "Copy"), (sheet.SheetNumber, sheet.Name));
            var viewport = Assert.Single(doc.AllElements.OfType<Viewport>(), v => v.SheetId == sheet.Id);
            Assert.NotEqual(view.Id, viewport.ViewId);
            Assert.True(viewport.GetBoxCenter().IsAlmostEqualTo(new XYZ(1, 1, 0)));
        }
        Assert.Equal("Level 1 rebuilt", doc.GetElement(doc.AllElements.OfType<Viewport>().Last().ViewId).Name);
        Assert.Throws<ArgumentException>(() => service.DuplicateSheet(view.Id.Value, settings));
    }
}
