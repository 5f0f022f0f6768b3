/*
 * Extension helpers that read and place views and schedules on sheets, and translate between the
 * Revit API's option enums and this library's model enums. Model points reach sheet positions in
 * two steps. First a model-to-projection transform is built from the view's axes and scale. Then a
 * projection-to-sheet transform is built from the viewport's box center, the view outline and the
 * viewport rotation, and the public overload composes the two and drops Z. Schedule centering
 * moves an element on its owner sheet so its bounding box center lands on a target point, and
 * duplicate-option fallback walks the fixed chain AsDependent, WithDetailing, Duplicate until the
 * view accepts one.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.Revit.DataCollectors;
using AlneNex.Revit.SheetsAndViews.Models;
using Markers;

namespace AlneNex.Revit.SheetsAndViews;

public static class Utilities
{
    /// <summary>
    ///     Indicates if a view is placed on sheet already
    /// </summary>
    /// <param name="view">View to determine if its placed on a sheet</param>
    /// <returns>True if placed on a sheet(s), false otherwise</returns>
    public static bool IsPlacedOnSheet(this View view)
    {
        // A missing parameter and a null or empty value both count as not placed; any non-empty
        // sheet number counts as placed.
        var typeParam = view.get_Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER);

        return typeParam is not null && !string.IsNullOrEmpty(typeParam.AsString());
    }

    /// <summary>
    ///     <para>
    ///         This method maps a point in the coordinate system of the model to the corresponding location on the
    ///         sheet that contains some view projecting the model.
    ///     </para>
    ///     <para>
    ///          1. Uses the <paramref name="viewport" /> to find the view.<br />
    ///         2. Use the <see cref="View" /> to find the associated <see cref="Transform" />.
    ///     </para>
    ///     <para>
    ///         In cases when the view's crop - is off - crop boundaries represent infinity, the sheet
    ///         coordinates may represent a location that is outside the area of the sheet.
    ///     </para>
    /// </summary>
    /// <param name="modelPoint">Model point to map from model <see cref="XYZ" /> to sheet <see cref="XYZ" /></param>
    /// <param name="viewport">Viewport on a sheet</param>
    public static XYZ MapFromModelToSheetCoordinates(this XYZ modelPoint, Viewport viewport)
    {
        // The view shown in the viewport supplies the model-to-projection transform and the
        // viewport itself supplies the projection-to-sheet transform; both are built anew on every
        // call.
        var modelToProjectTransform =
            CreateProjectionTransformFromView(
                viewport.Document.GetElement(viewport.ViewId)
                    .AsView<View>());

        var projectionToSheetTransform = viewport.GetViewportProjectionToSheetTransform();

        var sheetPoint =
            modelPoint.MapFromModelToSheetCoordinates(modelToProjectTransform, projectionToSheetTransform);

        return new XYZ(sheetPoint.X, sheetPoint.Y, 0D);
    }

    public static XYZ MapFromModelToSheetCoordinates(
        this XYZ modelPoint,
        Transform modelToProjectTransform,
        Transform projectionToSheetTransform)
    {
        // Order matters: the model point is first expressed in the view's scaled right, up and
        // view-direction axes, and only then shifted and rotated into sheet space; Z is discarded
        // because sheet positions are planar.
        var projectionPoint = modelToProjectTransform.OfPoint(modelPoint);
        var sheetPoint = projectionToSheetTransform.OfPoint(projectionPoint);

        return new XYZ(sheetPoint.X, sheetPoint.Y, 0D);
    }

    /// <summary>
    /// Exposes the projection-to-sheet transform so it can be built once and passed, with a
    /// model-to-projection transform, to the three-argument mapping overload for many points.
    /// </summary>
    public static Transform GetViewportProjectionToSheetTransform(this Viewport viewport)
    {
        return viewport.CreateProjectionToSheetTransform();
    }

    private static Transform CreateProjectionToSheetTransform(this Viewport viewport)
    {
        var view = viewport.Document.GetElement(viewport.ViewId).AsView<View>();

        // Without a view there is nothing to align, so the identity transform is returned and
        // projection coordinates pass through as sheet coordinates unchanged.
        if (view is null)
        {
            return Transform.Identity;
        }

        // View center within the sheet
        var sheetOrigin = viewport.GetBoxCenter();

        // Projection origin within this view
        var projectionOriginWithinView = view.Outline;

        // The outline's U,V midpoint is the view's center in projection space; for example Min
        // (-0.5, -0.25) and Max (0.5, 0.75) give (0, 0.25).
        var projectionOriginX =
            (projectionOriginWithinView.Min.U + projectionOriginWithinView.Max.U) * 0.5;

        var projectionOriginY =
            (projectionOriginWithinView.Min.V + projectionOriginWithinView.Max.V) * 0.5;

        // Projection origin on a sheet
        var projectedPointOnSheet = new XYZ(projectionOriginX, projectionOriginY, 0D);

        var projectionToSheetTransform = Transform.Identity;

        // The translation carries the outline center onto the viewport's box center: with box
        // center (1.2, 0.9) and outline center (0, 0.25) the origin is (1.2, 0.65), so the point
        // (0, 0.25) maps to (1.2, 0.9).
        projectionToSheetTransform.Origin = new XYZ(
            sheetOrigin.X - projectedPointOnSheet.X,
            sheetOrigin.Y - projectedPointOnSheet.Y,
            0D);
        // view needs to be rotated by a multiple of that angle so it can fit on the sheet
        var radians = viewport.Rotation switch
        {
            ViewportRotation.Clockwise => -System.Math.PI / 2,
            ViewportRotation.Counterclockwise => System.Math.PI / 2,
            _ => 0D
        };

        // The rotation is the left factor, so it applies after the translation and pivots on the
        // box center; the outline center stays on the box center while other points turn a quarter
        // turn. None gives zero radians and skips the multiplication.
        if (System.Math.Abs(radians) > 0.001)
        {
            projectionToSheetTransform =
                Transform.CreateRotationAtPoint(
                    XYZ.BasisZ,
                    radians,
                    sheetOrigin) *
                projectionToSheetTransform;
        }

        return projectionToSheetTransform;
    }

    public static Transform GetViewModelToProjectionTransform(this View view)
    {
        // Takes only the first of the view's model-to-projection transforms and returns null when
        // the view reports none; any boundary paired with that transform is not used.
        var projectionTransform = view
            .GetModelToProjectionTransforms()
            .FirstOrDefault();

        return projectionTransform is null
            ? null
            : projectionTransform.GetModelToProjectionTransform();
    }

    private static Transform CreateProjectionTransformFromView(View view)
    {
        if (view is null)
        {
            return null;
        }

        // A zero or negative scale is treated as 1 so the division below never divides by zero.
        var viewScale = view.Scale > 0
            ? view.Scale
            : 1;

        var scaleTransform = 1.0 / viewScale;

        var viewOrigin = view.Origin;
        var viewUpDirection = view.UpDirection;
        var viewRightDirection = view.RightDirection;
        var viewTarget = view.ViewDirection;

        var projectionBasisTransform = Transform.Identity;

        // The basis vectors are filled from the X, Y and Z components of right, up and view
        // direction, so the matrix is the transpose of the view frame and OfPoint yields (right·p,
        // up·p, direction·p), each divided by the scale.
        projectionBasisTransform.BasisX =
            new XYZ(viewRightDirection.X, viewUpDirection.X, viewTarget.X)
            * scaleTransform;

        projectionBasisTransform.BasisY =
            new XYZ(viewRightDirection.Y, viewUpDirection.Y, viewTarget.Y)
            * scaleTransform;

        projectionBasisTransform.BasisZ =
            new XYZ(viewRightDirection.Z, viewUpDirection.Z, viewTarget.Z)
            * scaleTransform;

        // The origin subtracts the view origin in the same frame, giving ((p - origin)·right,
        // ...)/scale; for example, scale 100, right along X, up along Y and origin (100,0,0) turn
        // the model point (600,200,0) into (5,2,0).
        projectionBasisTransform.Origin =
            new XYZ(
                -viewRightDirection.DotProduct(viewOrigin) * scaleTransform,
                -viewUpDirection.DotProduct(viewOrigin) * scaleTransform,
                -viewTarget.DotProduct(viewOrigin) * scaleTransform);

        return projectionBasisTransform;
    }

    /// <summary>
    ///     Sets up the location of the specified revit scheduleInstance to the provided
    ///     <paramref name="center" />
    ///     parameter.
    /// </summary>
    /// <param name="scheduleInstance"><see cref="ScheduleSheetInstance" /></param>
    /// <param name="center"><see cref="XYZ" /></param>
    public static void SetScheduleInstanceCenter(this ScheduleSheetInstance scheduleInstance, XYZ center)
    {
        var doc = scheduleInstance.Document;

        // The bounding box is read in the owner sheet's coordinates, so when no owning sheet is
        // found the method returns and the schedule stays where it is.
        if (!doc.TryGetElement<ViewSheet>(scheduleInstance.OwnerViewId,
                out var owner))
        {
            return;
        }

        var bound = scheduleInstance.get_BoundingBox(owner);
        // Moves by the difference between the target and the current box center: a box from
        // (0,0,0) to (2,1,0) has center (1,0.5,0), so a target of (5,5,0) moves it by (4,4.5,0).
        // MoveElement changes the document, so an open transaction is required.
        var distanceToCenter = (bound.Max + bound.Min) / 2;
        ElementTransformUtils.MoveElement(doc, scheduleInstance.Id, center - distanceToCenter);
    }

    /// <summary>
    ///     Sets up the location of the specified revit scheduleInstance to the provided
    ///     <paramref name="center" />
    ///     parameter.
    /// </summary>
    /// <param name="scheduleInstance">
    ///     <see cref="Autodesk.Revit.DB.Electrical.PanelScheduleSheetInstance" />
    /// </param>
    /// <param name="center"><see cref="XYZ" /></param>
    public static void SetScheduleInstanceCenter(
        this Autodesk.Revit.DB.Electrical.PanelScheduleSheetInstance scheduleInstance,
        XYZ center)
    {
        var doc = scheduleInstance.Document;

        // Same steps as the ScheduleSheetInstance overload, applied to a panel schedule placed on
        // a sheet.
        if (!doc.TryGetElement<ViewSheet>(scheduleInstance.OwnerViewId,
                out var owner))
        {
            return;
        }

        var bound = scheduleInstance.get_BoundingBox(owner);
        var distanceToCenter = (bound.Max + bound.Min) / 2;
        ElementTransformUtils.MoveElement(doc, scheduleInstance.Id, center - distanceToCenter);
    }

    /// <summary>
    ///     Given a <paramref name="view"/> and a <paramref name="option"/> with which to duplicate that view,
    ///     attempts to find a valid duplicate option representing <paramref name="option"/>,
    ///     assigns the valid duplicate option to the out variable <paramref name="valid"/>.<br />
    /// </summary>
    /// <param name="option">The desired duplicate option</param>
    /// <param name="valid">A valid duplicate option opted as a result of supplying <paramref name="option" /></param>
    /// <returns>True if the desired (param <paramref name="option"/>) duplicate option is valid, false otherwise</returns>
    public static bool TryGetValidViewDuplicateOpt(
        this View view,
        ViewDuplicateOption option,
        out ViewDuplicateOption valid)
    {
        var opt = option;

        // The result is true whenever any option on the chain from the requested one is accepted,
        // not only the requested one; a view that refuses AsDependent but accepts WithDetailing
        // yields true with WithDetailing in valid.
        while (
            !view.CanViewBeDuplicated(opt))
        {
            if (TryGetNextDuplicateOption(opt, out var next))
            {
                opt = next;
                continue;
            }

            // No option on the chain was accepted; valid holds the last option tried, which is
            // Duplicate whenever the walk started at AsDependent or WithDetailing.
            valid = opt;
            return false;
        }

        valid = opt;
        return true;
    }

    #region Extensions for models

    /// <summary>
    /// A null point becomes the default Models.UV value; the Z coordinate is dropped.
    /// </summary>
    public static Models.UV ToUV(this XYZ point)
        => point is null
            ? default
            : new Models.UV(point.X, point.Y);

    /// <summary>
    /// Z is set to zero, the plane that sheet positions use.
    /// </summary>
    public static XYZ ToXYZ(this Models.UV uv)
        => new(uv.U, uv.V, 0D);

    /// <summary>
    /// Unrecognized enum values map to None rather than throwing; the conversions below follow the
    /// same pattern, with Duplicate and DuplicateEmptySheet as their defaults.
    /// </summary>
    public static ViewOnSheetRotation ToViewOnSheetRotation(this ViewportRotation rotation)
        => rotation switch
        {
            ViewportRotation.None => ViewOnSheetRotation.None,
            ViewportRotation.Clockwise => ViewOnSheetRotation.Clockwise,
            ViewportRotation.Counterclockwise => ViewOnSheetRotation.Counterclockwise,
            _ => ViewOnSheetRotation.None
        };

    public static ViewportRotation ToViewportRotation(this ViewOnSheetRotation rotation)
        => rotation switch
        {
            ViewOnSheetRotation.None => ViewportRotation.None,
            ViewOnSheetRotation.Clockwise => ViewportRotation.Clockwise,
            ViewOnSheetRotation.Counterclockwise => ViewportRotation.Counterclockwise,
            _ => ViewportRotation.None
        };

    public static DuplicateViewOption ToDuplicateViewOption(this ViewDuplicateOption option)
        => option switch
        {
            ViewDuplicateOption.Duplicate => DuplicateViewOption.Duplicate,
            ViewDuplicateOption.AsDependent => DuplicateViewOption.AsDependent,
            ViewDuplicateOption.WithDetailing => DuplicateViewOption.WithDetailing,
            _ => DuplicateViewOption.Duplicate
        };

    public static ViewDuplicateOption ToViewDuplicateOption(this DuplicateViewOption option)
        => option switch
        {
            DuplicateViewOption.Duplicate => ViewDuplicateOption.Duplicate,
            DuplicateViewOption.AsDependent => ViewDuplicateOption.AsDependent,
            DuplicateViewOption.WithDetailing => ViewDuplicateOption.WithDetailing,
            _ => ViewDuplicateOption.Duplicate
        };

    public static DuplicateSheetOption ToDuplicateSheetOption(this SheetDuplicateOption option)
        => option switch
        {
            SheetDuplicateOption.DuplicateEmptySheet => DuplicateSheetOption.DuplicateEmptySheet,
            SheetDuplicateOption.DuplicateSheetWithDetailing => DuplicateSheetOption.DuplicateSheetWithDetailing,
            SheetDuplicateOption.DuplicateSheetWithViewsOnly => DuplicateSheetOption.DuplicateSheetWithViewsOnly,
            SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing =>
                DuplicateSheetOption.DuplicateSheetWithViewsAndDetailing,
            SheetDuplicateOption.DuplicateSheetWithViewsAsDependent =>
                DuplicateSheetOption.DuplicateSheetWithViewsAsDependent,
            _ => DuplicateSheetOption.DuplicateEmptySheet
        };

    public static SheetDuplicateOption ToSheetDuplicateOption(this DuplicateSheetOption option)
        => option switch
        {
            DuplicateSheetOption.DuplicateEmptySheet => SheetDuplicateOption.DuplicateEmptySheet,
            DuplicateSheetOption.DuplicateSheetWithDetailing => SheetDuplicateOption.DuplicateSheetWithDetailing,
            DuplicateSheetOption.DuplicateSheetWithViewsOnly => SheetDuplicateOption.DuplicateSheetWithViewsOnly,
            DuplicateSheetOption.DuplicateSheetWithViewsAndDetailing =>
                SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing,
            DuplicateSheetOption.DuplicateSheetWithViewsAsDependent =>
                SheetDuplicateOption.DuplicateSheetWithViewsAsDependent,
            _ => SheetDuplicateOption.DuplicateEmptySheet
        };

    #endregion

    #region Helpers

    private static bool TryGetNextDuplicateOption(ViewDuplicateOption current, out ViewDuplicateOption next)
    {
        // Each option names its weaker successor; Duplicate and any other value map to themselves,
        // so comparing with current tells whether a successor exists and ends the caller's loop.
        ViewDuplicateOption candidate = current switch
        {
            ViewDuplicateOption.AsDependent => ViewDuplicateOption.WithDetailing,
            ViewDuplicateOption.WithDetailing => ViewDuplicateOption.Duplicate,
            _ => current
        };

        next = candidate;
        return next != current;
    }

    #endregion
}
