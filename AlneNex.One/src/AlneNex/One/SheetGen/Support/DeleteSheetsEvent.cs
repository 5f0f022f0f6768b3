/*
 * The external event that deletes the given sheets through their deleter, each in its own
 * transaction, and reports the ones that could not be deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.Models;

namespace Support;

internal class DeleteSheetsEvent<T> : ExternalEventInfo where T : ISheetModel
{
    private readonly ISheetDeleter<T> _deleter;
    private readonly ICancellationManagerService _cancellationManager;
    private IList<T> _sheets = new List<T>();

    public DeleteSheetsEvent(ISheetDeleter<T> deleter, ICancellationManagerService cancellationManager)
    {
        _deleter = deleter;
        _cancellationManager = cancellationManager;
        TransactionName = "SheetGen_Delete";
    }

    public event DeletingSheetsFinishedHandler ExecutionFinished;

    public void Set(IEnumerable<T> sheets)
    {
        _sheets = sheets.ToList();
    }

    public override void Execute(UIApplication app)
    {
        _cancellationManager.Reset();
        var batch = _deleter.DeleteSheets(_sheets, _cancellationManager);
        var reports = batch.Results
            .Where(r => !r.Success)
            .Select(r => new FailedSheetReport
            {
                SheetNumber = r.Sheet.SheetNumber,
                SheetName = r.Sheet.Name,
                Warning = r.Error,
                ReportState = r.State
            })
            .ToList();
        IsSuccess = reports.Count == 0;
        ExecutionFinished?.Invoke(IsSuccess, reports);
    }
}
