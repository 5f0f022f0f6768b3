/*
 * Gives target views the scope box of a reference view, one result per target. A reference that is
 * no view or has no scope box parameter is one InvalidReference failure and no target is touched.
 * A target fails on its own: NotApplicable when it has no scope box parameter, ReadOnly when the
 * parameter cannot be changed (a view template controls it), NotSet when the reference has no
 * scope box to give, Exception when Revit refuses the change. Cancellation is checked before each
 * target and the callback runs after each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Results;
using Markers;

namespace AlneNex.Revit.SheetsAndViews;

public class CropViewService : ICropViewService
{
    private readonly Document document;

    public CropViewService(Document document)
    {
        this.document = document;
    }

    public OperationResultList<View> ApplyScopeBox(View reference, IEnumerable<View> targets,
        Action<View>? onViewProcessed = null, CancellationToken? cancellationToken = default) =>
        Apply(reference, reference, targets.Select(t => (t, t)), onViewProcessed, cancellationToken);

    public OperationResultList<long> ApplyScopeBox(long referenceId, IEnumerable<long> targetIds,
        Action<long>? onViewProcessed = null, CancellationToken? cancellationToken = default) =>
        Apply(document.GetElement(referenceId) as View, referenceId,
            targetIds.Select(id => (id, document.GetElement(id) as View)), onViewProcessed, cancellationToken);

    private OperationResultList<T> Apply<T>(View reference, T referenceValue, IEnumerable<(T Value, View View)> targets,
        Action<T>? onViewProcessed, CancellationToken? cancellationToken)
    {
        var scopeBox = reference?.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
        if (scopeBox is null)
        {
            return new[] { OperationResult<T>.Fail(referenceValue, ErrorCode.ScopeBox_InvalidReference,
                "The reference view has no scope box") }.ToResultList();
        }

        var scopeBoxId = scopeBox.AsElementId();
        var results = new List<OperationResult<T>>();
        foreach (var (value, view) in targets)
        {
            cancellationToken?.ThrowIfCancellationRequested();
            results.Add(ApplyTo(value, view, scopeBoxId));
            onViewProcessed?.Invoke(value);
        }

        return results.ToResultList();
    }

    private static OperationResult<T> ApplyTo<T>(T value, View view, ElementId scopeBoxId)
    {
        var parameter = view?.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
        if (parameter is null)
        {
            return OperationResult<T>.Fail(value, ErrorCode.ScopeBox_NotApplicable);
        }

        if (parameter.IsReadOnly)
        {
            return OperationResult<T>.Fail(value, ErrorCode.ScopeBox_ReadOnly, null, null, ArgsFactory.CreateArgs(view));
        }

        if (scopeBoxId == ElementId.InvalidElementId)
        {
            return OperationResult<T>.Fail(value, ErrorCode.ScopeBox_NotSet, null, null, ArgsFactory.CreateArgs(view));
        }

        try
        {
            return parameter.Set(scopeBoxId)
                ? OperationResult<T>.Succeed(value)
                : OperationResult<T>.Fail(value, ErrorCode.ScopeBox_Exception, null, null, ArgsFactory.CreateArgs(view));
        }
        catch (Exception ex)
        {
            return OperationResult<T>.FailWithException(value, ErrorCode.ScopeBox_Exception, ex, ArgsFactory.CreateArgs(view));
        }
    }
}
