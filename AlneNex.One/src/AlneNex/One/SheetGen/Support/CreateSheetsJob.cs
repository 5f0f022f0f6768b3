/*
 * The external event that applies the sheet manager's pending changes to the document: sheets to
 * create or duplicate are made by the sheet factory after their numbers are checked against the
 * document, modified sheets get their name and parameters written, sheets to trash are deleted,
 * and changed numbers are applied last by the final renumbering service. Progress and the failure
 * reports go back to the view model through the two events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support;

internal class CreateSheetsJob<T> : ExternalEventInfo where T : ISheetModel
{
    protected readonly ISheetFactory<T> rvtSheetCreator;
    protected readonly ISheetNumberValidationService sheetNumValidator;
    protected readonly ICancellationManagerService cancellationManager;
    protected readonly ICustomLogger logger;
    protected readonly ISheetFinalRenumberingService sheetFinalRenumberingService;

    public CreateSheetsJob(
        ISheetFactory<T> rvtSheetCreator,
        ISheetNumberValidationService sheetNumValidator,
        ICancellationManagerService cancellationManager,
        ICustomLogger logger,
        ISheetFinalRenumberingService sheetFinalRenumberingService)
    {
        this.rvtSheetCreator = rvtSheetCreator;
        this.sheetNumValidator = sheetNumValidator;
        this.cancellationManager = cancellationManager;
        this.logger = logger;
        this.sheetFinalRenumberingService = sheetFinalRenumberingService;
        TransactionName = "SheetGen_CreateSheets";
    }

    public event CreateSheetsAndViewsProgressHandler ProgressChanged;

    public event CreateSheetsAndViewsFinishedHandler ExecutionFinished;

    public IList<T> TargetSheets { get; private set; } = new List<T>();

    /// <summary>
    /// Set when only sheets to trash are sent, so a run with nothing else pending still reports
    /// back as a delete.
    /// </summary>
    public bool MissingOnly { get; set; }

    public void Set(IEnumerable<T> sheets)
    {
        TargetSheets = sheets.ToList();
    }

    public override void Execute(UIApplication app)
    {
        ExecuteCore(app);
    }

    /// <summary>
    /// Deletes the sheets marked to trash; the base job has no deleter and reports each one.
    /// </summary>
    protected virtual void DeleteSheets(IList<T> sheets, ICollection<FailedSheetReport> reports)
    {
        foreach (var sheet in sheets)
            reports.Add(Report(sheet, "No deleter for this sheet kind."));
    }

    /// <summary>
    /// Writes values that belong to the document rather than to one sheet; the base job has none.
    /// </summary>
    protected virtual void ApplyDocumentValues(Document doc, ICollection<FailedSheetReport> reports)
    {
    }

    protected void ExecuteCore(UIApplication app)
    {
        var doc = app.ActiveUIDocument.Document;
        var reports = new List<FailedSheetReport>();
        cancellationManager?.Reset();

        var toTrash = TargetSheets.Where(s => s.UpdateState == UpdateStates.ToTrash).ToList();
        var toCreate = TargetSheets.Where(s => s.UpdateState.IsPendingCreation()).ToList();
        var toModify = TargetSheets.Where(s => s.UpdateState.IsModified()).ToList();

        // A new sheet whose number the document already holds is refused before anything is made.
        var clashing = sheetNumValidator.FindDuplicatesWithDocument(toCreate.Cast<ISheetModel>()).ToList();
        foreach (var sheet in clashing.Cast<T>())
        {
            toCreate.Remove(sheet);
            reports.Add(Report(sheet, "A sheet with this number already exists."));
        }

        int total = toTrash.Count + toCreate.Count + toModify.Count;
        int done = 0;
        using (var transaction = new Transaction(doc, TransactionName))
        {
            transaction.Start();
            try
            {
                ApplyDocumentValues(doc, reports);

                foreach (var sheet in toCreate)
                {
                    cancellationManager?.ThrowIfCancellationRequested();
                    if (!rvtSheetCreator.TryCreate(sheet, out _))
                        reports.Add(Report(sheet, "The sheet could not be created."));
                    ProgressChanged?.Invoke(++done * 100 / Math.Max(total, 1), sheet.SheetNumber);
                }

                foreach (var sheet in toModify)
                {
                    cancellationManager?.ThrowIfCancellationRequested();
                    if (doc.GetElement(new ElementId(sheet.SheetId)) is ViewSheet viewSheet)
                    {
                        if (viewSheet.Name != sheet.Name)
                            viewSheet.Name = sheet.Name;
                        rvtSheetCreator.SetSheetParameters(sheet, viewSheet);
                    }
                    else
                    {
                        reports.Add(Report(sheet, "The sheet is no longer in the document."));
                    }
                    ProgressChanged?.Invoke(++done * 100 / Math.Max(total, 1), sheet.SheetNumber);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction.GetStatus() == TransactionStatus.Started)
                    transaction.RollBack();
                logger?.Error(ex);
                foreach (var sheet in toCreate.Concat(toModify))
                    reports.Add(Report(sheet, ex.Message));
                ExecutionFinished?.Invoke(false, MissingOnly, reports);
                return;
            }
        }

        if (toTrash.Count > 0)
            DeleteSheets(toTrash, reports);

        // Numbers go last and in their own transaction, so swapped numbers are freed before they
        // are given again.
        sheetFinalRenumberingService.ApplySheetNumbers(doc, toModify, reports);
        foreach (var sheet in toModify.Where(s => !reports.Any(r => r.SheetNumber == s.SheetNumber)))
            sheet.UpdateState = UpdateStates.Updated;

        IsSuccess = reports.Count == 0;
        ExecutionFinished?.Invoke(IsSuccess, MissingOnly || toTrash.Count > 0, reports);
    }

    protected static FailedSheetReport Report(T sheet, string message) => new()
    {
        SheetNumber = sheet.SheetNumber,
        SheetName = sheet.Name,
        Warning = message
    };
}
