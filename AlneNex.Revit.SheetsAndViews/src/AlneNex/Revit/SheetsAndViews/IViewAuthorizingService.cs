/*
 * Contract for duplicating a single view by id, with options in DuplicateViewSettings.
 */
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;

namespace AlneNex.Revit.SheetsAndViews;

public interface IViewAuthorizingService
{
    OperationResult<DuplicateViewResult> DuplicateView(
        long viewId, DuplicateViewSettings duplicateSettings);
}
