/*
 * Gathers per-item results into a result list.
 */
using System.Collections.Generic;

namespace AlneNex.Revit.SheetsAndViews.Results;

public static class OperationResultListExtensions
{
    public static OperationResultList<T> ToResultList<T>(this IEnumerable<OperationResult<T>> results) =>
        new OperationResultList<T>(results);
}
