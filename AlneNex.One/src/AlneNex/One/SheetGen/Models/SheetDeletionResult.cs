/*
 * Records the outcome of deleting sheets: each result holds the sheet, a success flag, an error
 * text and a report state, built through the Failed or Ok factories, and a batch result gathers
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Enums;

namespace AlneNex.One.SheetGen.Models;
public sealed class SheetDeletionResult
{
    public ISheetModel Sheet
    {
        get; set;
    }
    public bool Success
    {
        get; set;
    }
    public string Error
    {
        get; set;
    }
    public ReportStates State
    {
        get; set;
    }

    public static SheetDeletionResult Failed(ISheetModel sheet, string error, ReportStates state = ReportStates.Error) =>
    new()
    {
        Sheet = sheet,
        Success = false,
        Error = error,
        State = state
    };

    public static SheetDeletionResult Ok(ISheetModel sheet) =>
        new()
        {
            Sheet = sheet,
            Success = true,
            State = ReportStates.Successful
        };
}
public sealed class SheetDeletionBatchResult
{
    public IReadOnlyList<SheetDeletionResult> Results
    {
        get; set;
    }
    /// <summary>
    /// An empty list counts as all succeeded, since All returns true when there are no items.
    /// </summary>
    public bool AllSucceeded => Results.All(r => r.Success);
}
