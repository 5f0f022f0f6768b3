/*
 * Records the PortElementId, view id and sheet id of a placed view. Equality and the hash both use
 * all three ids, so two results with the same ids are interchangeable as keys or in lookups such
 * as OperationResultList.GetResult.
 */
using System;
namespace AlneNex.Revit.SheetsAndViews.Results;

public sealed class PlaceViewResult : IEquatable<PlaceViewResult>
{
    #region  Fields

    private readonly long portElementId;

    private readonly long viewId;

    #endregion

    #region  Constructors

    internal PlaceViewResult(long id, long viewId, long sheetId)
    {
        portElementId = id;
        this.viewId = viewId;
        SheetId = sheetId;
    }

    #endregion

    public long PortElementId => portElementId;

    public long ViewId => viewId;

    public long SheetId { get; }

    public bool Equals(PlaceViewResult other)
    {
        return other is not null
               && other.portElementId == portElementId
               && other.viewId == viewId
               && other.SheetId == SheetId;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as PlaceViewResult);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(portElementId, viewId, SheetId);
    }
}
