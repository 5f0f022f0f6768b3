/*
 * Viewport placement alignment: a target viewport is moved on its sheet so that its lower-left
 * corner sits where the reference's does, both measured from the lower-left corner of their
 * sheets' title blocks (from the sheet origin when a sheet has none).
 */
using System;
using Autodesk.Revit.DB;
using Markers;

namespace AlneNex.Revit.SheetsAndViews;

internal static class ViewportLocationMath
{
    public static void AlignPlanViewportToViewport(Document document, IPlaceViewContext referenceView,
        IPlaceViewContext targetView, Viewport referenceViewport, Viewport targetViewport,
        ViewPlan referencePlan, ViewPlan targetPlan) =>
        MoveToReferencePlacement(document, referenceView, targetView, targetViewport);

    public static void AlignCoordinateSystemViewportToViewport(Document document, IPlaceViewContext referenceView,
        IPlaceViewContext targetView, Viewport referenceViewport, Viewport targetViewport) =>
        MoveToReferencePlacement(document, referenceView, targetView, targetViewport);

    public static bool IsViewportAligned(IPlaceViewContext referenceView, IPlaceViewContext targetView, double tolerance)
    {
        var reference = PlacementOnSheet(referenceView);
        var target = PlacementOnSheet(targetView);
        return reference is not null && target is not null
            && reference.X.IsAlmostEqual(target.X, tolerance)
            && reference.Y.IsAlmostEqual(target.Y, tolerance);
    }

    private static void MoveToReferencePlacement(Document document, IPlaceViewContext referenceView,
        IPlaceViewContext targetView, Viewport targetViewport)
    {
        var reference = PlacementOnSheet(referenceView)
            ?? throw new InvalidOperationException("The reference viewport has no extent on its sheet.");
        var target = PlacementOnSheet(targetView)
            ?? throw new InvalidOperationException("The target viewport has no extent on its sheet.");
        document.MoveElementIn2D(targetViewport, target, reference);
    }

    private static XYZ PlacementOnSheet(IPlaceViewContext context) =>
        context.ViewPortMinPoint is null ? null : context.ViewPortMinPoint - (context.BlockMinPoint ?? XYZ.Zero);
}
