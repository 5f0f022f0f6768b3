/*
 * Pairs the source view id with its duplicate's id. Equality and a matching hash use both ids, so
 * results can be found in lists by content. The service's invalid-option failure carries -1 as the
 * duplicate id.
 */
using System;
namespace AlneNex.Revit.SheetsAndViews.Results;

public sealed class DuplicateViewResult : IEquatable<DuplicateViewResult>
{
    internal DuplicateViewResult(long originalViewId, long duplicatedViewId)
    {
        this.OriginalViewId = originalViewId;
        this.DuplicatedViewId = duplicatedViewId;
    }

    public long OriginalViewId { get; }

    public long DuplicatedViewId { get; }

    public bool Equals(DuplicateViewResult other)
    {
        return other is not null
               && other.OriginalViewId == OriginalViewId
               && other.DuplicatedViewId == DuplicatedViewId;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as DuplicateViewResult);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(OriginalViewId, DuplicatedViewId);
    }
}
