/*
 * Contract for applying a reference view's scope box to many target views, with an optional
 * per-view callback and cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlneNex.Revit.SheetsAndViews.Results;

using View = Autodesk.Revit.DB.View;

namespace AlneNex.Revit.SheetsAndViews;

public interface ICropViewService
{
    OperationResultList<View> ApplyScopeBox(
        View reference, IEnumerable<View> targets,
        Action<View>? onViewProcessed = null, CancellationToken? cancellationToken = default
        );

    /// <summary>
    /// Id-based overload: views are given as long element ids, and the callback receives each id.
    /// </summary>
    OperationResultList<long> ApplyScopeBox(
            long referenceId, IEnumerable<long> targetIds,
            Action<long>? onViewProcessed = null, CancellationToken? cancellationToken = default
            );
}
