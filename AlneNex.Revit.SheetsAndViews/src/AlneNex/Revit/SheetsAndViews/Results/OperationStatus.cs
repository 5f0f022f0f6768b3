/*
 * Overall outcome of an operation, separating partial success from outright failure.
 */
namespace AlneNex.Revit.SheetsAndViews.Results;

public enum OperationStatus
{
    Success,
    CompletedWithErrors,
    Failed
}
