/*
 * Creates, duplicates and retitles sheets in the Revit document, and reports each outcome as an
 * OperationResult rather than letting Revit errors escape from the create and duplicate paths.
 * Duplication first captures the reference sheet as a SheetModel through SheetBuilderFactory, then
 * takes one of two routes. When Revit reports that the sheet can be duplicated with the requested
 * option, the native ViewSheet.Duplicate is used. Otherwise the sheet is rebuilt: an empty sheet,
 * then copied detailing and title blocks, then views placed through the layout service.
 * MultipleDuplicateSheet captures the reference once and reuses it for every settings entry.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.Revit.DataCollectors;
using AlneNex.Revit.SheetsAndViews.Builders;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;
using Markers;
using System.Threading;
using System.Linq;
using System;

namespace AlneNex.Revit.SheetsAndViews;

public class SheetAuthoringService : ISheetAuthoringService
{
    /// <summary>
    /// Shared empty details map passed with every ErrorInfo and failure result, so no per-call
    /// allocation is needed.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, object> NoDetails = new Dictionary<string, object>();

    private readonly Document _document;
    private readonly ISheetLayoutService _layoutService;
    /// <summary>
    /// Builds the SheetModel snapshot (title block type and location, detailing ids, viewports)
    /// that every duplication route reads from.
    /// </summary>
    private readonly SheetBuilderFactory _sheetDataCollector;

    public SheetAuthoringService(Document document, ISheetLayoutService layoutService)
    {
        _document = document;
        _layoutService = layoutService;
        _sheetDataCollector = new SheetBuilderFactory(document);
    }

    public OperationResult<NewSheetResult> CreateSheet(CreateSheetSettings settings)
    {
        try
        {
            // A type id of zero or below means no title block, so the sheet is created bare and
            // the positioning block below is skipped; TitleBlockCenter is then ignored.
            ElementId titleBlockId = settings.TitleBlockTypeId > 0 ? new ElementId(settings.TitleBlockTypeId) : ElementId.InvalidElementId;
            var sheet = ViewSheet.Create(_document, titleBlockId);
            var sheetNumberParam = sheet.get_Parameter(BuiltInParameter.SHEET_NUMBER);
            var revisionDescriptionParam = sheet.get_Parameter(BuiltInParameter.SHEET_NAME);

            // The results of setting the number and name are only captured, so a failed Set still
            // ends in Succeed.
            var wereSetSheetNumber = sheetNumberParam?.Set(settings.SheetNumber) ?? false;
            var wereSetSheetName = revisionDescriptionParam?.Set(settings.SheetName) ?? false;

            if (titleBlockId != ElementId.InvalidElementId)
            {
                if (settings.TitleBlockCenter != null)
                {
                    var titleBlockInstance = _document.GetTitleBlockForSheet(sheet);

                    if (titleBlockInstance != null)
                    {
                        var location = titleBlockInstance.Location;
                        var newPoint = new XYZ(settings.TitleBlockCenter!.Value.U, settings.TitleBlockCenter!.Value.V, 0);

                        // Moves the title block by the TitleBlockCenter vector, with Z fixed at zero because
                        // sheets are flat.
                        var wereMoved = location.Move(newPoint);
                    }
                }
            }
            
            var result = SheetResultFactory.CreateNewSheetResult(sheet);        

            return OperationResult<NewSheetResult>.Succeed(result, settings.Id);
        }
        catch (Exception exception)
        {
            // On any exception the result carries -1 as the sheet id together with the requested
            // name and number, so callers can tell which request failed.
            return OperationResult<NewSheetResult>.FailWithException(
                new NewSheetResult(-1, settings.SheetName, settings.SheetNumber), settings.Id,
                ErrorCode.Unexpected, exception, NoDetails);
        }
    }

    public OperationResult<NewSheetResult> DuplicateSheet(long referenceSheetId, DuplicateSheetSettings settings)
    {
        var referenceSheet = _document.GetElement(new ElementId(referenceSheetId)) as ViewSheet;

        if (referenceSheet == null)
            throw new ArgumentException("referenceSheetId does not represent a sheet", nameof(referenceSheetId));

        // The snapshot is taken before any copying, so the duplicate reflects the reference sheet
        // as it was when this call started.
        var referenceSheetModel = _sheetDataCollector.Create(referenceSheet!);

        return DuplicateSheetWithOptions(referenceSheetModel, settings);
    }

    public OperationResultList<NewSheetResult> MultipleDuplicateSheet(long referenceSheetId, IEnumerable<DuplicateSheetSettings> settingsList, Action<string>? onSheetDuplicated = null, CancellationToken? token = null)
    {
        var referenceSheet = _document.GetElement(new ElementId(referenceSheetId)) as ViewSheet;

        if (referenceSheet == null)
            throw new ArgumentException("referenceSheetId does not represent a sheet", nameof(referenceSheetId));

        var id = _sheetDataCollector.Create(referenceSheet!);

        var results = new List<OperationResult<NewSheetResult>>();

        // Each entry is handled independently: a failure becomes a failed result in the list and
        // does not stop the remaining entries.
        foreach (var setting in settingsList)
        {
            // Cancellation is checked before each entry and throws OperationCanceledException, so
            // the results gathered so far are not returned.
            token?.ThrowIfCancellationRequested();

            var result = DuplicateSheetWithOptions(id, setting);

            results.Add(result);

            // The callback fires after every entry, whether that entry succeeded or failed.
            onSheetDuplicated?.Invoke(setting.Id);
        }

        return new OperationResultList<NewSheetResult>(results);
    }

    public OperationResult<ChangeTitleBlockResult> ChangeSheetTitleBlock(long sheetId, long newTitleBlockTypeId)
    {
        var sheet = _document.GetElement(new ElementId(sheetId)) as ViewSheet;

        if (sheet == null)
            throw new ArgumentException("sheetId does not represent a sheet", nameof(sheetId));

        // Unlike the duplicate paths, this method has no try block, so Revit exceptions from the
        // change reach the caller.
        var titleBlockType =
            _document.GetElement(new ElementId(newTitleBlockTypeId)) as FamilySymbol;

        if (titleBlockType == null)
            throw new ArgumentException("newTitleBlockTypeId does not represent a title block type",
                nameof(newTitleBlockTypeId));


        // if the current title block can take the selected type, change its type in place
        var currentTitleBlock = _document.GetTitleBlockForSheet(sheet);

        if (currentTitleBlock != null)
        {
            // An in-place type change keeps the existing instance and its placement. It is tried
            // only when the instance accepts the new type.
            if (currentTitleBlock.CanChangeToType(titleBlockType))
            {
                var newSheetTitleBlockTypeId = currentTitleBlock.ChangeTypeId(titleBlockType.Id);

                // The returned id falls back to the existing instance id when ChangeTypeId gives
                // InvalidElementId.
                var newTitleBlockId = newSheetTitleBlockTypeId != ElementId.InvalidElementId
                        ? newSheetTitleBlockTypeId
                        : currentTitleBlock.Id;

                return OperationResult<ChangeTitleBlockResult>.Succeed(
                    new ChangeTitleBlockResult(sheet.Id.Value, newTitleBlockId.Value));
            }
        }

        // Without an old title block the new one goes to the sheet origin with no rotation.
        var location = new XYZ();
        var angle = 0.0;
        if (currentTitleBlock != null)
        {
            // The old point and rotation are read before the delete, because the instance is gone
            // afterwards.
            var oldLocationPoint = (LocationPoint)currentTitleBlock.Location;
            location = oldLocationPoint.Point;
            angle = oldLocationPoint.Rotation;

            var deletedIds = _document.Delete(currentTitleBlock.Id);
        }

        // Activate is required by Revit before an inactive family symbol can be placed.
        titleBlockType.Activate();

        var newFamilyInstance = _document.Create.NewFamilyInstance(location, titleBlockType, sheet);

        // NewFamilyInstance places the block unrotated, so the old angle is reapplied about a
        // vertical axis through the insertion point. For example, a block turned by pi/2 is
        // rotated back by pi/2 around that point.
        if (angle != 0)
        {
            Line line = Line.CreateBound(location, location + XYZ.BasisZ);
            ElementTransformUtils.RotateElement(_document, newFamilyInstance.Id, line, angle);
        }

        return OperationResult<ChangeTitleBlockResult>.Succeed(
            new ChangeTitleBlockResult(sheet.Id.Value, newFamilyInstance.Id.Value));
    }

    /// <summary>
    /// Chooses between the native and rebuild routes, and turns any exception from either,
    /// including a failed option parse, into an Unexpected failure with sheet id -1.
    /// </summary>
    private OperationResult<NewSheetResult> DuplicateSheetWithOptions(SheetModel referenceSheet,
       Models.DuplicateSheetSettings settings)
    {
        try
        {
            var duplicateSheetOption =
                ElementExtensions.Parse<SheetDuplicateOption>(settings.DuplicateOption);

            // When Revit refuses the native duplicate for this option, the sheet is rebuilt
            // element by element instead.
            if (!referenceSheet.Sheet.CanBeDuplicated(duplicateSheetOption))
            {
                return DuplicateSheet(referenceSheet, settings);
            }

            return DuplicateSheetOnSameSheetGridWithAllOptions(referenceSheet, settings);
        }
        catch (Exception exception)
        {
            return OperationResult<NewSheetResult>.FailWithException(
                new NewSheetResult(-1, settings.SheetName, settings.SheetNumber),
                settings.Id,
                ErrorCode.Unexpected, exception, NoDetails);
        }
    }

    private OperationResult<NewSheetResult> DuplicateSheet(SheetModel referenceSheet,
       Models.DuplicateSheetSettings settings)
    {
        // Empty and detailing options stop before views. Every other option goes through the full
        // rebuild, which maps it to a view duplicate option.
        switch (settings.DuplicateOption)
        {
            case DuplicateSheetOption.DuplicateEmptySheet:
                return DuplicateEmptySheet(referenceSheet, settings);
            case DuplicateSheetOption.DuplicateSheetWithDetailing:
                return DuplicateSheetWithDetailingOption(referenceSheet, settings);
            default:
                return DuplicateSheetWithAllOptions(referenceSheet, settings);
        }
    }

    private static DuplicateViewOption ToDuplicateViewOption(AlneNex.Revit.SheetsAndViews.Models.DuplicateSheetOption duplicateSheet)
    {
        switch (duplicateSheet)
        {
            case Models.DuplicateSheetOption.DuplicateSheetWithViewsOnly:
                return DuplicateViewOption.Duplicate;
            case Models.DuplicateSheetOption.DuplicateSheetWithViewsAndDetailing:
                return DuplicateViewOption.WithDetailing;
            case Models.DuplicateSheetOption.DuplicateSheetWithViewsAsDependent:
                return DuplicateViewOption.AsDependent;
            default:
                throw new ArgumentOutOfRangeException(nameof(duplicateSheet), "Unknown duplicate sheet option");
        }
    }

    private OperationResult<NewSheetResult> DuplicateEmptySheet(SheetModel referenceSheet,
        Models.DuplicateSheetSettings settings)
    {
        // The rebuilt sheet reuses the reference's title block type and its location snapshot.
        var createSheetSettings = new CreateSheetSettings
        {
            SheetName = settings.SheetName,
            SheetNumber = settings.SheetNumber,
            TitleBlockTypeId = referenceSheet.TitleBlockTypeId.Value,
            TitleBlockCenter = referenceSheet.TitleBlockCenter
        };

        var duplicatedSheetResult = CreateSheet(createSheetSettings);
        // The CreateSheetSettings above carry their own Id, so the caller's request id is written back
        // onto the result.
        duplicatedSheetResult.CorrelationId = settings.Id;

        return duplicatedSheetResult;
    }

    private OperationResult<NewSheetResult> DuplicateSheetWithDetailingOption(SheetModel referenceSheet,
        Models.DuplicateSheetSettings settings)
    {
        var duplicatedSheetResult = DuplicateEmptySheet(referenceSheet, settings);

        if (!duplicatedSheetResult.IsSuccess)
        {
            return duplicatedSheetResult;
        }

        var duplicateSheetId = duplicatedSheetResult.Value!.SheetId;
        var duplicateSheet = _document.GetElement(new ElementId(duplicateSheetId)) as ViewSheet;

        // The &= below means one failed copy is enough to mark the whole sheet.
        var copySucceed = referenceSheet.Sheet.CopyElementsToView(referenceSheet.DetailElements, duplicateSheet);

        if (!settings.SkipTitleBlock)
        {
            IList<ElementId> titleBlockIds = referenceSheet.Sheet.GetTitleBlockIds().ToList();
            copySucceed &= referenceSheet.Sheet.CopyElementsToView(titleBlockIds, duplicateSheet);
        }

        if (!copySucceed)
        {
            // The new sheet is kept and returned; only its status is downgraded.
            duplicatedSheetResult.Status = OperationStatus.CompletedWithErrors;
            duplicatedSheetResult.Error =
                new ErrorInfo(ErrorCode.DuplicateSheet_DuplicateDetailingIssue,
                    "Failed to copy detail elements to the duplicated sheet", null, NoDetails);
        }

        return duplicatedSheetResult;
    }

    private OperationResult<NewSheetResult> DuplicateSheetWithAllOptions(SheetModel referenceSheet,
        Models.DuplicateSheetSettings settings)
    {
        var duplicatedSheetResult = DuplicateSheetWithDetailingOption(referenceSheet, settings);

        if (!duplicatedSheetResult.IsSuccess)
        {
            return duplicatedSheetResult;
        }

        var reference = duplicatedSheetResult.Value!.SheetId;

        // The same view settings are used for every viewport: the duplicate option follows the sheet
        // option, and the names come from the sheet settings' view name generator.
        var duplicateViewOption = new DuplicateViewSettings
        {
            DuplicateOption = ToDuplicateViewOption(settings.DuplicateOption),
            NameGenerator = settings.DuplicateViewNameGenerator
        };

        List<OperationResult<PlaceViewResult>> duplicatedViewResult;

        IList<Autodesk.Revit.DB.Viewport> scheduleViewports;
        IList<Autodesk.Revit.DB.Viewport> viewports;

        // When views are duplicated as dependents, legend viewports are left out of the rebuilt
        // sheet.
        if (settings.DuplicateOption == Models.DuplicateSheetOption.DuplicateSheetWithViewsAsDependent)
        {
            var filteredViewports = new List<Autodesk.Revit.DB.Viewport>();
            filteredViewports.AddRange(referenceSheet.PlacedViewports.Where(t =>
                (_document.GetElement(t.ViewId) as View).ViewType != ViewType.Legend));

            scheduleViewports = filteredViewports;
            viewports = scheduleViewports;
        }
        else
        {
            viewports = referenceSheet.PlacedViewports;
        }

        duplicatedViewResult = new List<OperationResult<PlaceViewResult>>();

        foreach (var viewportToDuplicate in viewports)
        {
            // FromViewport places each duplicated view where the source viewport sat on the
            // reference sheet, and the auto-duplicate lets a view already placed there be copied.
            var viewSettings = new PlaceViewSettingsBuilder()
                .FromViewport(viewportToDuplicate)
                .EnableAutoDuplicate()
                .WithDuplicateViewSettings(duplicateViewOption)
                .Build();
            var viewReference = _document.GetElement(viewportToDuplicate.ViewId) as View;

            var placeViewResult = _layoutService.PlaceViewOnSheet(reference, viewReference.Id.Value, viewSettings);

            duplicatedViewResult.Add(placeViewResult);
        }

        // Failures of individual views are folded into one PlacingViewsIssue error rather than one
        // error per view.
        if (!duplicatedViewResult.All(placeViewResult => placeViewResult.IsSuccess))
        {
            duplicatedSheetResult.Status = OperationStatus.CompletedWithErrors;
            duplicatedSheetResult.Error =
                new ErrorInfo(ErrorCode.DuplicateSheet_PlacingViewsIssue,
                    "Error on placing one or more views on the duplicated sheet", null, NoDetails);
        }

        return duplicatedSheetResult;
    }

    private OperationResult<NewSheetResult> DuplicateSheetOnSameSheetGridWithAllOptions(SheetModel referenceSheet,
        Models.DuplicateSheetSettings settings)
    {
        var duplicateSheetOption =
            ElementExtensions.Parse<SheetDuplicateOption>(settings.DuplicateOption);

        // Revit creates the copy natively. The adjustments below align its contents with what the
        // rebuild route would produce.
        var duplicateSheetId = referenceSheet.Sheet.Duplicate(duplicateSheetOption);
        var sheet = _document.GetElement(duplicateSheetId) as ViewSheet;

        if (duplicateSheetOption.HasDetailing())
        {
            // The native copy brings the title blocks along with the detailing, so they are
            // deleted afterwards when the caller asked to skip them.
            if (settings.SkipTitleBlock)
            {
                using var titleBlocks = sheet.GetTitleBlockIds().GetEnumerator();

                while (titleBlocks.MoveNext())
                {
                    var detailingElementId = titleBlocks.Current;

                    var deletedIds = _document.Delete(detailingElementId);
                }
            }
        }

        if (duplicateSheetOption.HasViews())
        {
            // Legend viewports are removed from a dependent duplicate, matching the filter in the
            // rebuild route.
            if (settings.DuplicateOption == Models.DuplicateSheetOption.DuplicateSheetWithViewsAsDependent)
            {
                var viewports = sheet.CollectViewportsBySheet()
                    .Where(t =>
                        (_document.GetElement(t.ViewId) as View).ViewType == ViewType.Legend).ToList();

                foreach (var viewport in viewports)
                {
                    var deletedIds = _document.Delete(viewport.Id);
                }
            }
        }

        // Number and name are applied last, over whatever values Revit gave the copy, and the Set
        // results do not affect the returned status.
        var usingNewSheetNumber = sheet.get_Parameter(BuiltInParameter.SHEET_NUMBER)?.Set(settings.SheetNumber) ?? false;
        var usingNewSheetName = sheet.get_Parameter(BuiltInParameter.SHEET_NAME)?.Set(settings.SheetName) ?? false;

        return OperationResult<NewSheetResult>.Succeed(
            SheetResultFactory.CreateNewSheetResult(sheet), settings.Id);
    }
}
