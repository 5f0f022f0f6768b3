/*
 * Final sheet-number step on a Revit Document. One method tests for number swaps, one lists swap
 * failures, and ApplySheetNumbers adds failures to a reports collection that the caller passes in
 * and so can share across calls.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;

public interface ISheetFinalRenumberingService
{
    bool HasSheetNumberSwaps<TSheet>(Document doc, IList<TSheet> sheets) where TSheet : ISheetModel;

    IList<FailedSheetReport> GetSheetNumberSwapFailures<TSheet>(Document doc, IList<TSheet> sheets) where TSheet : ISheetModel;

    void ApplySheetNumbers<TSheet>(Document doc, IList<TSheet> sheets, ICollection<FailedSheetReport> reports) where TSheet : ISheetModel;
}
