/*
 * Duplicates a view in the document given at construction and reports the outcome as an
 * OperationResult carrying the settings' correlation id. A missing view is an argument error
 * thrown to the caller, and an option the view refuses becomes a failed result. Any exception
 * during duplication or renaming also becomes a failed result holding the exception.
 */
using System;
using Autodesk.Revit.DB;
using AlneNex.Revit.DataCollectors;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;
using Markers;

namespace AlneNex.Revit.SheetsAndViews;

public class ViewAuthorizingService : IViewAuthorizingService
{
    private readonly Document document;

    public ViewAuthorizingService(Document document)
    {
        this.document = document;
    }

    #region Views

    public OperationResult<DuplicateViewResult> DuplicateView(
        long viewId,
        DuplicateViewSettings settings)
    {
        if (document.GetElement(viewId.AsElementId()).AsView<View>() is not { } view)
        {
            throw new ArgumentException("viewId does not represent a view", nameof(viewId));
        }

        var opt = ElementExtensions.Parse<ViewDuplicateOption>(settings.DuplicateOption);

        if (settings.UseValidDuplicateOptionIfInvalid)
        {
            // The fallback's boolean is discarded because the check below catches the case where
            // no option on the chain was accepted.
            var _ = view.TryGetValidViewDuplicateOpt(opt, out opt);
        }

        if (!view.CanViewBeDuplicated(opt))
        {
            return OperationResult<DuplicateViewResult>
                .Fail(new DuplicateViewResult(viewId, -1L), settings.Id,
                    ErrorCode.DuplicateView_InvalidDuplicateOpt);
        }

        var duplicateViewId = ElementId.InvalidElementId;

        try
        {
            duplicateViewId = view.Duplicate(opt);

            var duplicateView = document.GetElement(duplicateViewId).AsView<View>();

            if (settings.NameGenerator is not null)
            {
                // The generator is given the source view's name; for example name => name + " Copy"
                // on "Level 1" gives "Level 1 Copy". A blank name is not applied and does not fail
                // the operation.
                _ = duplicateView.Rename(settings.NameGenerator(view.Name));
            }

            return OperationResult<DuplicateViewResult>
                .Succeed(new DuplicateViewResult(viewId, duplicateViewId.Value), settings.Id);
        }
        catch (Exception e)
        {
            return OperationResult<DuplicateViewResult>
                .FailWithException(
                    new DuplicateViewResult(viewId, duplicateViewId.Value),
                    settings.Id,
                    ErrorCode.DuplicateView_Exception,
                    e);
        }
    }

    #endregion
}
