/*
 * Contract for placing a view on a sheet, aligning views or their viewport titles to a reference,
 * and checking near-alignment within a tolerance. Batch methods return per-item result lists and
 * take optional callbacks and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;

namespace AlneNex.Revit.SheetsAndViews;

public interface ISheetLayoutService
{
    OperationResultList<long> AlignViews(
            long referenceId, IEnumerable<long> targetIds,
            AlignmentMode alignMode,
            Action<long>? onViewAlignProcessed = null,
            CancellationToken? cancellationToken = default);

    /// <summary>
    /// The out mode is nullable, so callers must handle null as well as the bool result.
    /// </summary>
    bool AreViewsAlmostAligned(
            long referenceId, long targetId,
            double tolerance,
            out AlignmentMode? alignMode);

    bool AreViewsAlmostAlignedInMode(
            long referenceId, long targetId,
            double tolerance,
            AlignmentMode alignMode);

    OperationResult<PlaceViewResult> PlaceViewOnSheet(
            long sheetId,
            long viewId,
            PlaceViewSettings placeOption);

    OperationResultList<long> AlignViewTitles(
            long referenceViewportId, 
            IEnumerable<long> targetViewportIds,
            Action<long>? onTitleAlignProcessed = null,
            CancellationToken? cancellationToken = default);
}
