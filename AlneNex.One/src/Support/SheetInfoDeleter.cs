/*
 * Adds a guard to the base sheet deletion for the sheet shown in Revit's active view: the user
 * must confirm before it is deleted. If the user refuses, the model is marked Updated and a
 * cancelled result is returned without touching the document. All other sheets go straight to the
 * base transaction-based deletion.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support;

/// <summary>
///     Specialized sheet deletion service for handling SheetInfo objects. Asks for confirmation
///     before deleting the currently opened sheet.
/// </summary>
/// <param name="document">The Revit document containing the sheets to be deleted.</param>
internal partial class SheetInfoDeleter(Document document) : SheetDeleterBase<SheetInfo>(document), SheetDeletionService
{
    /// <summary>
    ///     Helper for creating sheet and view elements.
    /// </summary>
    private readonly SheetAndViewCreationHelper _helper = new();

    public override SheetDeletionResult DeleteSheet(SheetInfo sheet)
    {
        // The active view's numeric ID is compared with the model's sheet ID, so only the open
        // sheet triggers the prompt.
        if (RevitDocument.ActiveView.Id.Value == sheet.SheetId)
        {
            if (!ConfirmActiveSheetDeletion())
            {
                sheet.UpdateState = UpdateStates.Updated;

                return sheet.ToDeletionResult("Skip. Active sheet",
                    ReportStates.Warning);
            }
        }

        return base.DeleteSheet(sheet);
    }
}
