/*
 * Holds a fixed list of operation results and splits it at construction into successes and
 * failures by IsSuccess. The whole list counts as successful only when no failure exists, so an
 * empty list is successful. The single-parameter subclass fixes the result type to
 * OperationResult<T>.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using AlneNex.Revit.SheetsAndViews.Errors;

namespace AlneNex.Revit.SheetsAndViews.Results;

public class OperationResultList<TValue, TResult>
    : ReadOnlyCollection<TResult>
    where TResult : OperationResult<TValue>
{
    private readonly bool allSucceeded;

    private readonly string summaryMessage;

    private readonly IReadOnlyCollection<TResult> successes;

    private readonly IReadOnlyCollection<TResult> failures;

    public OperationResultList(
        IEnumerable<TResult> results,
        string summaryMessage = null)
        : base(results.ToList())
    {
        this.summaryMessage = summaryMessage;

        successes = new ReadOnlyCollection<TResult>(Items.Where(r => r.IsSuccess).ToList());

        failures = new ReadOnlyCollection<TResult>(
            Items.Where(r => !r.IsSuccess).ToList());

        allSucceeded = Failures.Count == 0;
    }

    public bool IsSuccess => allSucceeded;

    public string SummaryMessage => summaryMessage;

    public IReadOnlyCollection<TResult> Successes => successes;

    public IReadOnlyCollection<TResult> Failures => failures;

    public OperationResult<TValue> GetResult(TValue target)
    {
        // Uses object.Equals, so values with their own equality, such as the result classes here,
        // match by content; returns null when no result holds an equal value.
        return this.FirstOrDefault(res => Equals(res.Value, target));
    }
}

public class OperationResultList<T> : OperationResultList<T, OperationResult<T>>
{
    public OperationResultList(
        IEnumerable<OperationResult<T>> results,
        string summaryMessage = null) : base(results, summaryMessage) { }
}
