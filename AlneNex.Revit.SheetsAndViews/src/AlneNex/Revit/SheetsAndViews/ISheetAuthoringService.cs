/*
 * Contract for creating sheets, duplicating a reference sheet once or many times, and swapping a
 * sheet's title block, all addressed by long element ids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;

namespace AlneNex.Revit.SheetsAndViews;

public interface ISheetAuthoringService
{
    OperationResult<NewSheetResult> CreateSheet(CreateSheetSettings settings);

    OperationResult<NewSheetResult> DuplicateSheet(long referenceSheetId, DuplicateSheetSettings settings);

    /// <summary>
    /// Batch form of DuplicateSheet over a sequence of settings; unlike the other callbacks here,
    /// this one receives a string.
    /// </summary>
    OperationResultList<NewSheetResult> MultipleDuplicateSheet(
        long referenceSheetId,
        IEnumerable<DuplicateSheetSettings> settingsList,
        Action<string>? onSheetDuplicated = null,
        CancellationToken? token = null);

    OperationResult<ChangeTitleBlockResult> ChangeSheetTitleBlock(long sheetId, long newTitleBlockTypeId);
}
