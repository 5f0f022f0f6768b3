/*
 * Places views, schedules and panel schedules on sheets and aligns placed views and viewport
 * titles against a reference, reporting one result per item. Placement sends each view kind to its
 * own creation path, and a view already on a sheet is first duplicated through the view service.
 * Alignment resolves the reference strictly and the targets loosely, then runs a per-target step
 * that converts most failures into failed results. Batch methods check the optional cancellation
 * token before each target and invoke the progress callback after each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;
using Markers;
using ADB = global::Autodesk.Revit.DB;

namespace AlneNex.Revit.SheetsAndViews;

public partial class SheetLayoutService : ISheetLayoutService
{
    /// <summary>
    /// Every lookup, creation and move goes through this document. It is protected, so other parts
    /// of the partial class and subclasses share it.
    /// </summary>
    protected readonly ADB.Document Document;
    /// <summary>
    /// Used only when a non-legend view is already on a sheet and must be duplicated before it can
    /// be placed again.
    /// </summary>
    private readonly IViewAuthorizingService viewService;

    public SheetLayoutService(ADB.Document document, IViewAuthorizingService viewService)
    {
        this.Document = document;
        this.viewService = viewService;
    }

    public OperationResultList<long> AlignViews(
        long referenceId,
        IEnumerable<long> targetIds,
        AlignmentMode alignMode,
        Action<long>? onViewAlignProcessed = null,
        CancellationToken? cancellationToken = default)
    {
        // The reference and the targets go through Create, and each target's
        // suitability is judged later by the per-item align step, which records a failure instead
        // of stopping the batch.
        var finder = new PlaceViewResolver(this.Document);
        var referenceView = finder.Create(referenceId);
        // The list is built before any alignment work, so a null target sequence throws before
        // anything is moved.
        var targetIdList = targetIds?.ToList()
            ?? throw new ArgumentNullException(nameof(targetIds));
        var targetViews = targetIdList.Select(finder.Create).ToList();

        return alignMode switch
        {
            AlignmentMode.ModelCoordinates =>
                this.AlignViewsByModelCoordinate(
                    referenceView, targetViews, onViewAlignProcessed, cancellationToken),
            AlignmentMode.Viewport =>
                this.AlignViewsByView(
                    referenceView, targetViews, onViewAlignProcessed, cancellationToken),
            _ => throw new ArgumentOutOfRangeException(nameof(alignMode), alignMode, null)
        };
    }

    /// <summary>
    /// Model-coordinate alignment is tested first. A pair that passes both tests is reported as
    /// ModelCoordinates, and alignMode is set to null only when neither test passes.
    /// </summary>
    public bool AreViewsAlmostAligned(
        long referenceId,
        long targetId,
        double tolerance,
        out AlignmentMode? alignMode)
    {
        var finder = new PlaceViewResolver(this.Document);
        var referenceView = finder.Create(referenceId);
        var targetView = finder.Create(targetId);

        if (IsModelCoordinateAligned(referenceView, targetView, tolerance))
        {
            alignMode = AlignmentMode.ModelCoordinates;
            return true;
        }

        if (IsViewportAligned(referenceView, targetView, tolerance))
        {
            alignMode = AlignmentMode.Viewport;
            return true;
        }

        alignMode = default;
        return false;
    }

    public bool AreViewsAlmostAlignedInMode(
        long referenceId,
        long targetId,
        double tolerance,
        AlignmentMode alignMode)
    {
        var finder = new PlaceViewResolver(this.Document);
        var referenceView = finder.Create(referenceId);
        var targetView = finder.Create(targetId);

        // This does the same tests as AreViewsAlmostAligned but runs only the requested mode, so
        // it can return false for a pair that the other mode would accept.
        return alignMode switch
        {
            AlignmentMode.ModelCoordinates =>
                IsModelCoordinateAligned(referenceView, targetView, tolerance),
            AlignmentMode.Viewport =>
                IsViewportAligned(referenceView, targetView, tolerance),
            _ => throw new ArgumentOutOfRangeException(nameof(alignMode), alignMode, null)
        };
    }

    public OperationResult<PlaceViewResult> PlaceViewOnSheet(
        long sheetId, long viewId, PlaceViewSettings settings)
    {
        // Invalid sheet or view ids are checked outside the try block, so they throw
        // ArgumentException rather than returning a failed result.
        var sheet = this.Document
            .GetElement(new ADB.ElementId(sheetId)) as ADB.ViewSheet
            ?? throw new ArgumentException(
                "sheetId does not represent a sheet", nameof(sheetId));
        var view = this.Document
            .GetElement(new ADB.ElementId(viewId)) as ADB.View;

        if (view is null)
        {
            throw new ArgumentException("viewId does not represent a view", nameof(viewId));
        }

        // Any exception thrown while creating the placement becomes a failed result with element
        // id -1, carrying the settings text.
        try
        {
            // if schedule, placing schedule view
            if (view is ADB.ViewSchedule scheduleView)
            {
                return this.CreateScheduleSheetInstance(sheet, scheduleView, settings);
            }
            // elif is panel schedule, placing it differently
            else if (view is ADB.Electrical.PanelScheduleView panelView)
            {
                return this.CreateScheduleSheetInstance(sheet, panelView, settings);
            }
            // elif is any others
            else
            {
                return this.CreateViewport(sheet, view, settings);
            }
        }
        catch (Exception ex)
        {
            return OperationResult<PlaceViewResult>.FailWithException(
                new PlaceViewResult(-1, viewId, sheetId),
                settings.ToString(),
                ErrorCode.PlaceView_Exception,
                ex,
                null);
        }
    }

    public OperationResultList<long> AlignViewTitles(
        long referenceViewportId,
        IEnumerable<long> targetViewportIds,
        Action<long>? onTitleAlignProcessed = null,
        CancellationToken? cancellationToken = default)
    {
        // A missing or non-viewport reference gives a one-item failed list instead of an
        // exception, and no target is touched.
        if (!this.Document.TryGetElement(
            referenceViewportId.AsElementId(), out ADB.Viewport? referenceViewport))
        {
            return new[]
            {
                OperationResult<long>.Fail(
                    referenceViewportId,
                    ErrorCode.AlignTitle_InvalidReference,
                    $"The reference element must be of type {typeof(ADB.Viewport)}",
                    null,
                    ("Id", referenceViewportId)),
            }.ToResultList();
        }

        var results = new List<OperationResult<long>>();
        var targetViewports = new List<ADB.Viewport>();

        // Validate or gather all targets
        foreach (var targetViewportId in targetViewportIds)
        {
            if (this.Document.GetElement(targetViewportId.AsElementId())
                is ADB.Viewport viewport)
            {
                targetViewports.Add(viewport);
            }
            else
            {
                results.Add(OperationResult<long>.Fail(
                    targetViewportId,
                    ErrorCode.AlignTitle_NotApplicable,
                    $"Aligning titles is only applicable for {typeof(ADB.Viewport)}",
                    null,
                    ("Id", targetViewportId)));
            }
        }

        // Perform actions
        foreach (var targetViewport in targetViewports)
        {
            // Cancellation throws OperationCanceledException, so the results collected so far are
            // not returned. Targets already processed keep their new title settings.
            cancellationToken?.ThrowIfCancellationRequested();
            results.Add(AlignViewTitle(referenceViewport, targetViewport));
            // The callback runs for every valid target, whether its alignment succeeded or failed.
            onTitleAlignProcessed?.Invoke(targetViewport.Id.AsValue());
        }

        return results.ToResultList();
    }

    private OperationResultList<long> AlignViewsByModelCoordinate(
        IPlaceViewContext referenceView,
        IEnumerable<IPlaceViewContext> targetViews,
        Action<long>? onViewAlignProcessed = null,
        CancellationToken? cancellationToken = null)
    {
        // A reference that cannot align by model coordinates and a reference without a viewport
        // port are handled alike: both produce a single InvalidReference failure and no target is
        // processed.
        var referencePort = CanAlignByModelCoordinate(referenceView)
            ? (referenceView as ViewportPort)
            : null;

        if (referencePort is null)
        {
            return new[]
            {
                OperationResult<long>.Fail(
                    referenceView.PortElementId,
                    ErrorCode.AlignView_InvalidReferenceForMode,
                    "The reference view is not valid to operate aligning view",
                    null,
                    ArgsFactory.CreateArgs(referenceView)),
            }.ToResultList();
        }

        var results = new List<OperationResult<long>>();
        // The model origin is the shared anchor. The reference port maps it to a sheet point, and
        // each target later maps the same origin through its own port.
        var referenceModelOrigin = new ADB.XYZ(0, 0, 0);
        // delta is where the model origin appears on the reference's sheet. It is computed once
        // and reused for every target.
        var delta = referenceModelOrigin.MapFromModelToSheetCoordinates(referencePort.ModelToProjectionTransform, referencePort.ProjectionToSheetTransform);

        foreach (var targetView in targetViews)
        {
            cancellationToken?.ThrowIfCancellationRequested();
            results.Add(this.AlignViewByModelCoordinate(targetView, referenceModelOrigin, delta));
            onViewAlignProcessed?.Invoke(targetView.PortElementId);
        }

        return results.ToResultList();
    }

    private OperationResultList<long> AlignViewsByView(
        IPlaceViewContext referenceView,
        IEnumerable<IPlaceViewContext> targetViews,
        Action<long>? onViewAlignProcessed = null,
        CancellationToken? cancellationToken = null)
    {
        // The reference is not validated here. AlignViewByView checks the reference and the target
        // together for each item, so a bad reference makes every target fail in turn.
        var results = new List<OperationResult<long>>();

        foreach (var targetView in targetViews)
        {
            cancellationToken?.ThrowIfCancellationRequested();
            results.Add(this.AlignViewByView(referenceView, targetView));
            onViewAlignProcessed?.Invoke(targetView.PortElementId);
        }

        return results.ToResultList();
    }

    private OperationResult<long> AlignViewByModelCoordinate(
        IPlaceViewContext targetView,
        ADB.XYZ referenceModelOrigin,
        ADB.XYZ delta)
    {
        // Targets that cannot align by model coordinates, or that have no port, fail with
        // NotApplicableForMode while the rest of the batch goes on.
        var targetPort = CanAlignByModelCoordinate(targetView)
            ? (targetView as ViewportPort)
            : null;

        if (targetPort is null)
        {
            return OperationResult<long>.Fail(
                targetView.PortElementId,
                ErrorCode.AlignView_NotApplicableForMode,
                "The view is not valid to operate aligning view",
                null,
                ArgsFactory.CreateArgs(targetView));
        }

        try
        {
            // This is the target's own sheet position of the model origin. For example, if the
            // reference maps the origin to (1.0, 0.5) and the target maps it to (1.2, 0.4), the
            // two points differ by (0.2, -0.1).
            var modelOrigin = referenceModelOrigin.MapFromModelToSheetCoordinates(targetPort.ModelToProjectionTransform, targetPort.ProjectionToSheetTransform);

            // The target's current sheet point and the reference's sheet point are both passed in,
            // the target's point first and the reference's second.
            this.Document.MoveElementIn2D(targetView.PortElement, modelOrigin, delta);

            return OperationResult<long>.Succeed(targetView.PortElementId);
        }
        catch (Exception ex)
        {
            return OperationResult<long>.FailWithException(
                targetView.PortElementId,
                ErrorCode.AlignView_Exception,
                ex,
                ArgsFactory.CreateArgs(targetView));
        }
    }

    private OperationResult<long> AlignViewByView(
        IPlaceViewContext referenceView,
        IPlaceViewContext targetView)
    {
        try
        {
            // Schedule and panel schedule instances are not Viewports, so they fail this mode
            // whether they are the reference or the target.
            var referenceViewport = referenceView.PortElement as ADB.Viewport;
            var targetViewport = targetView.PortElement as ADB.Viewport;

            if (referenceViewport is null || targetViewport is null)
            {
                return OperationResult<long>.Fail(
                    targetView.PortElementId,
                    ErrorCode.AlignView_NotApplicableForMode,
                    "Viewport placement alignment only supports Viewport elements",
                    null,
                    ArgsFactory.CreateArgs(targetView));
            }

            var referencePlan = referenceView.View as ADB.ViewPlan;
            var targetPlan = targetView.View as ADB.ViewPlan;

            // Plan-specific math is used only when both views are plans. A mixed pair, such as a
            // plan and a section, takes the coordinate-system path.
            if (referencePlan is not null && targetPlan is not null)
            {
                ViewportLocationMath.AlignPlanViewportToViewport(
                    this.Document,
                    referenceView,
                    targetView,
                    referenceViewport,
                    targetViewport,
                    referencePlan,
                    targetPlan);
            }
            else
            {
                ViewportLocationMath.AlignCoordinateSystemViewportToViewport(
                    this.Document,
                    referenceView,
                    targetView,
                    referenceViewport,
                    targetViewport);
            }

            return OperationResult<long>.Succeed(targetView.PortElementId);
        }
        catch (Exception ex)
        {
            return OperationResult<long>.FailWithException(
                targetView.PortElementId,
                ErrorCode.AlignView_Exception,
                ex,
                ArgsFactory.CreateArgs(targetView));
        }
    }

    private static bool IsModelCoordinateAligned(
        IPlaceViewContext referenceView,
        IPlaceViewContext targetView,
        double tolerance)
    {
        // Returns false, never throws, when either side cannot align by model coordinates.
        if (!CanAlignByModelCoordinate(referenceView)
            || !CanAlignByModelCoordinate(targetView))
        {
            return false;
        }

        // This test derives sheet points through MapFromModelToSheetCoordinates on the viewport,
        // whereas the alignment itself goes through the viewport port's transforms.
        var referencePoint = ADB.XYZ.Zero.MapFromModelToSheetCoordinates(referenceView.PortElement as ADB.Viewport);
        var targetPoint = ADB.XYZ.Zero.MapFromModelToSheetCoordinates(targetView.PortElement as ADB.Viewport);

        // Only X and Y are compared, so Z never affects the result. Both axes must be within
        // tolerance as judged by IsAlmostEqualTo.
        return referencePoint.X.IsAlmostEqual(targetPoint.X, tolerance)
            && referencePoint.Y.IsAlmostEqual(targetPoint.Y, tolerance);
    }

    private static bool IsViewportAligned(
        IPlaceViewContext referenceView,
        IPlaceViewContext targetView,
        double tolerance)
    {
        return ViewportLocationMath.IsViewportAligned(referenceView, targetView, tolerance);
    }

    private OperationResult<PlaceViewResult> CreateScheduleSheetInstance(
        ADB.ViewSheet sheet,
        ADB.Electrical.PanelScheduleView view,
        PlaceViewSettings settings)
    {
        var origin = settings.Center.ToXYZ();
        // The panel schedule instance is created without a point, so the origin is set afterward.
        // ViewportRotation in the settings is ignored for panel schedules.
        var instance = ADB.Electrical.PanelScheduleSheetInstance.Create(
            this.Document, view.Id, sheet);
        instance.Origin = origin;

        return OperationResult<PlaceViewResult>.Succeed(
            SheetResultFactory.CreatePlaceViewResult(instance),
            settings.ToString());
    }

    private OperationResult<PlaceViewResult> CreateScheduleSheetInstance(
        ADB.ViewSheet sheet,
        ADB.ViewSchedule view,
        PlaceViewSettings settings)
    {
        var origin = settings.Center.ToXYZ();
        var instance = ADB.ScheduleSheetInstance.Create(
            this.Document, sheet.Id, view.Id, origin);

        // ViewportRotation.None leaves the instance's default rotation. Any other value is
        // converted to the Revit enum of the same kind.
        if (settings.Rotation != ViewOnSheetRotation.None)
        {
            var viewportRotation = ElementExtensions.Parse<ADB.ViewportRotation>(
                    settings.Rotation);
            instance.Rotation = viewportRotation;
        }

        // Point is assigned after any rotation, so the instance ends at the requested origin
        // whatever rotation was applied.
        instance.Point = origin;
        return OperationResult<PlaceViewResult>.Succeed(
            SheetResultFactory.CreatePlaceViewResult(instance),
            settings.ToString());
    }

    private OperationResult<PlaceViewResult> CreateViewport(
        ADB.ViewSheet sheet,
        ADB.View view,
        PlaceViewSettings settings)
    {
        var sheetId = sheet.Id.AsValue();
        var viewId = view.Id.AsValue();

        // Legends skip this check and may be placed again directly. Any other view that is already
        // on a sheet is either rejected or duplicated.
        if (view.ViewType != ADB.ViewType.Legend
            && view.IsPlacedOnSheet())
        {
            // These settings are built before the AutoDuplicateIfPlaced check, so they are created even
            // on the path that returns AlreadyPlaced.
            var duplicateSettings = settings.DuplicateViewSettings;

            // When AutoDuplicateIfPlaced is off, an already placed view is refused with
            // PlaceView_AlreadyPlaced and nothing is created.
            if (!settings.AutoDuplicateIfPlaced)
            {
                return OperationResult<PlaceViewResult>.Fail(
                    new PlaceViewResult(-1, viewId, sheetId), settings.ToString(),
                    ErrorCode.PlaceView_AlreadyPlaced, null, null);
            }

            var result = this.viewService.DuplicateView(
                view.Id.AsValue(), duplicateSettings);

            if (!result.IsSuccess)
            {
                // The failed result keeps the duplication's inner details, and id -1 marks that no
                // placement was made.
                var failed = new OperationResult<PlaceViewResult>();
                failed.Value = new PlaceViewResult(-1, viewId, sheetId);
                failed.Status = OperationStatus.Failed;
                failed.Error = result.Error;

                return failed;
            }

            // From here on the duplicate, found by its id, is the view that gets placed. The
            // original view is left where it was.
            view = (this.Document.GetElement(
                new ADB.ElementId(result.Value.DuplicatedViewId)) as ADB.View)!;
        }

        var viewOrigin = settings.Center.ToXYZ();

        var viewport = ADB.Viewport.Create(
            this.Document, sheet.Id, view.Id, viewOrigin);

        if (settings.LabelLineOffset is UV labelOffset)
        {
            viewport.LabelOffset = labelOffset.ToXYZ();
        }

        // A line length of zero or less is ignored, and the viewport keeps its default length.
        if (settings.LabelLineLength is double lineLength)
        {
            if (lineLength > 0)
                viewport.LabelLineLength = lineLength;
        }

        if (settings.Rotation != ViewOnSheetRotation.None)
        {
            var viewportRotation = ElementExtensions.Parse<ADB.ViewportRotation>(
                    settings.Rotation);
            viewport.Rotation = viewportRotation;
            // The box center is set again after rotating, so the rotated viewport stays centered
            // on the requested origin.
            viewport.SetBoxCenter(viewOrigin);
        }

        // Only positive type ids are applied. Zero or a negative value keeps the default viewport
        // type.
        if (settings.ViewportTypeId > 0)
        {
            var viewportTypeId = settings.ViewportTypeId.AsElementId();

            if (!viewport.IsValidType(viewportTypeId))
            {
                // The viewport has already been created at this point and stays on the sheet. The
                // result therefore carries it, but with errors and the type left unchanged.
                return OperationResult<PlaceViewResult>.CompleteWithErrors(
                    SheetResultFactory.CreatePlaceViewResult(viewport), settings.ToString(),
                    ErrorCode.PlaceView_InvalidViewportType, null);
            }

            viewport.ChangeTypeId(viewportTypeId);
        }

        return OperationResult<PlaceViewResult>.Succeed(
            SheetResultFactory.CreatePlaceViewResult(viewport), settings.ToString());
    }

    private static OperationResult<long> AlignViewTitle(
        ADB.Viewport referenceViewport,
        ADB.Viewport targetViewport)
    {
        var viewId = targetViewport.Id.AsValue();

        try
        {
            // Line length and offset are both copied from the reference. If setting the offset
            // throws, the new line length has already been applied and the target is reported as
            // failed.
            targetViewport.LabelLineLength = referenceViewport.LabelLineLength;
            targetViewport.LabelOffset = referenceViewport.LabelOffset;

            return OperationResult<long>.Succeed(viewId);
        }
        catch (Exception ex)
        {
            return OperationResult<long>.FailWithException(
                viewId,
                ErrorCode.AlignTitle_Exception,
                ex,
                ArgsFactory.CreateArgs(targetViewport));
        }
    }
}
