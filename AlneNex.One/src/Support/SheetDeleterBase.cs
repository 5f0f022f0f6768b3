/*
 * Deletes sheets one at a time, each in its own Revit transaction, while a window interceptor on
 * the application's main window sends a close message to any window handle it reports.
 * DeleteSheets checks for cancellation before each sheet and gathers the per-sheet results into
 * one batch result. DeleteSheet is virtual so derived deleters can run checks before calling it.
 * It looks the sheet up, deletes it under a failure preprocessor, disposes the interceptor and
 * turns the transaction status into a result. RevertSheetState copies the model's previous status
 * back into its update state after a commit or a thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Services;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.UIBehaviours.Win32;
using AlneNex.One.SheetGen.Services;

namespace Support;

/// <summary>
///     Base class for sheet deletion operations. Provides common functionality for
///     deleting sheets and managing transactions during the deletion process.
/// </summary>
/// <typeparam name="T">The type of sheet model to be deleted, must implement ISheetModel.</typeparam>
internal abstract class SheetDeleterBase<T>(global::Autodesk.Revit.DB.Document doc) : ISheetDeleter<T> where T : ISheetModel
{
    /// <summary>
    ///     Window message that asks a window to close.
    /// </summary>
    private const uint WmClose = 0x0010;

    /// <summary>
    ///     The Revit document containing the sheets to be deleted.
    /// </summary>
    protected readonly global::Autodesk.Revit.DB.Document RevitDocument = doc;

    /// <summary>
    ///     Handle to the parent window for dialog management during deletion operations.
    /// </summary>
    private readonly nint _bwindow = Process.GetCurrentProcess().MainWindowHandle;

    /// <summary>
    ///     Deletes multiple sheets from the Revit document.
    /// </summary>
    /// <param name="sheets">Collection of sheets to be deleted.</param>
    /// <param name="cancellationManager">Service for handling operation cancellation.</param>
    /// <returns>Details about the batch deletion operation including results for each sheet.</returns>
    public SheetDeletionBatchResult DeleteSheets(IEnumerable<T> sheets, ICancellationManagerService cancellationManager)
    {
        var deletionResults = new List<SheetDeletionResult>();

        foreach (var sheet in sheets)
        {
            // A cancellation throws out of the loop, so sheets already deleted stay deleted but no
            // batch result is returned for them.
            cancellationManager?.ThrowIfCancellationRequested();
            var deletionResult = DeleteSheet(sheet);
            deletionResults.Add(deletionResult);
        }

        var batchResult = new SheetDeletionBatchResult
        {
            Results = deletionResults
        };

        return batchResult;
    }

    /// <summary>
    ///     Deletes a single sheet from the Revit document using a transaction.
    ///     Returns a default result when the sheet no longer exists.
    /// </summary>
    /// <param name="sheet">The sheet to be deleted.</param>
    /// <returns>Details about the deletion operation.</returns>
    public virtual SheetDeletionResult DeleteSheet(T sheet)
    {
        var viewSheet = RevitDocument.GetElement(sheet.SheetId) as ViewSheet;

        // A sheet that no longer resolves to a ViewSheet gets the default result, and no
        // transaction or interceptor is created for it.
        if (viewSheet is null) return sheet.ToDeletionResult();

        SheetDeletionResult? deletionResult = null;
        // A new preprocessor, with its own interceptor, is made for every sheet.
        var warnings = CreateFailurePreprocessor();

        // Delete the sheet within a transaction
        var transaction = RevitDocument.Transaction_Start("SheetGen_Delete " + sheet.SheetNumber + " Sheet", warnings,

            // Actions
            () => { _ = RevitDocument.Delete(new ElementId(sheet.SheetId)); },

            // Exception handler
            exception =>
            {
                // The exception message goes into the result and the model's update state is
                // restored.
                deletionResult = sheet.ToDeletionResult(exception.Message, ReportStates.Error);
                RevertSheetState(sheet);
            }
        );

        // Disposing here, after the transaction has finished, limits the dialog closing to this
        // one deletion.
        warnings.WindowInterceptor.Dispose();

        // Return the result of a failed deletion
        if (deletionResult is not null && !deletionResult.Success)
            return deletionResult;

        // Only a commit counts as a deletion: the state is restored and the warnings the
        // preprocessor gathered go into the result. Every other status gives the default result.
        switch (transaction)
        {
            // Handle transaction result
            case TransactionStatus.Committed:
                RevertSheetState(sheet);
                deletionResult = sheet.ToDeletionResult(warnings.Error, ReportStates.Successful);
                break;
            case TransactionStatus.Uninitialized:
            case TransactionStatus.Started:
            case TransactionStatus.RolledBack:
            case TransactionStatus.Error:
            default:
                deletionResult = sheet.ToDeletionResult();
                break;
        }

        return deletionResult;
    }

    /// <summary>
    ///     Creates the failure preprocessor that closes dialogs of the parent window during deletion.
    /// </summary>
    /// <returns>The configured failure preprocessor.</returns>
    private FailurePreprocessor2 CreateFailurePreprocessor()
    {
        var preprocessor = new FailurePreprocessor2();
        // The interceptor watches the main window handle captured when the deleter was built, and
        // ProcessBwindowEvent is its callback.
        preprocessor.WindowInterceptor = new WindowInterceptor(_bwindow, ProcessBwindowEvent);
        return preprocessor;
    }

    /// <summary>
    ///     Restores the previous update state of the sheet model.
    /// </summary>
    /// <param name="sheet">The sheet model to be reset to its previous state.</param>
    protected virtual void RevertSheetState(T sheet)
    {
        sheet.UpdateState = sheet.PreviousStatus;
    }

    /// <summary>
    ///     Process window event callback to force close dialogs when needed.
    /// </summary>
    /// <param name="arg">Window handle.</param>
    private static void ProcessBwindowEvent(nint arg)
    {
        // The return value is discarded, so a window that does not close is not noticed here.
        _ = arg.SendMessage(WmClose, 0, 0);
    }
}
