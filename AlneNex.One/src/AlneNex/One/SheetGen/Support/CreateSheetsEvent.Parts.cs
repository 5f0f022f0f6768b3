/*
 * The rest of CreateSheetsEvent: deleting the sheets marked to trash through the sheet deleter,
 * reading where the template sheets' views sit before their copies are made, and the reset offered
 * when a run fails: the view templates the run swapped are put back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;

namespace Support;

internal partial class CreateSheetsEvent
{
    /// <summary>
    /// The sheet side's settings the run was started with.
    /// </summary>
    public SGProfile SettingsToUse { get; set; }

    /// <summary>
    /// The parameters the run writes.
    /// </summary>
    public IList<SelectionParameter> SetParams { get; set; }

    /// <summary>
    /// True when no two sheets of the document share a number within their collection, so numbers
    /// can be given out without clashing with a broken document.
    /// </summary>
    internal static bool IsSheetNumberFFOk(Document document)
    {
        return new FilteredElementCollector(document)
            .OfClass(typeof(ViewSheet))
            .Cast<ViewSheet>()
            .GroupBy(sheet => (sheet.get_Parameter(BuiltInParameter.SHEET_COLLECTION)?.AsValueString() ?? string.Empty) + "|" + sheet.SheetNumber)
            .All(group => group.Count() == 1);
    }

    /// <summary>
    /// The changed project information values are written onto the project information.
    /// </summary>
    protected override void ApplyDocumentValues(Document doc, ICollection<FailedSheetReport> reports)
    {
        var projectInfo = doc.ProjectInformation;
        if (projectInfo == null)
            return;
        var parameters = projectInfo.Parameters.Cast<Parameter>().ToList();
        foreach (var model in ProjectInformationToProcess ?? Enumerable.Empty<ProjectInformationParameterModel>())
        {
            var parameter = model.Find(parameters);
            if (parameter == null || parameter.IsReadOnly)
                continue;
            if (parameter.StorageType == StorageType.String)
                parameter.Set(model.Value?.StringValue ?? string.Empty);
            else if (!string.IsNullOrEmpty(model.Value?.StringValue))
                parameter.SetValueString(model.Value.StringValue);
            model.Status = UpdateStates.Updated;
        }
    }

    protected override void DeleteSheets(IList<SheetInfo> sheets, ICollection<FailedSheetReport> reports)
    {
        IsDelete = true;
        var batch = sheetDeletionService.DeleteSheets(sheets, cancellationManager);
        foreach (var result in batch.Results.Where(r => !r.Success))
        {
            reports.Add(new FailedSheetReport
            {
                SheetNumber = result.Sheet.SheetNumber,
                SheetName = result.Sheet.Name,
                Warning = result.Error,
                ReportState = result.State
            });
        }

        foreach (var deleted in batch.Results.Where(r => r.Success))
            SheetsRepository.Sheets.Remove((SheetInfo)deleted.Sheet);
    }

    /// <summary>
    /// Reads the position of every view placed on the template sheets of the rows, so copies can
    /// be placed where their originals sit.
    /// </summary>
    private void UpdateViewLocationServiceCache(ISheetCreationOptions creator, IList<SheetInfo> sheets)
    {
        var document = DocumentAccessProviderDocument;
        if (document == null)
            return;
        foreach (var sheet in sheets.Where(s => s.TemplateSheetId > 0))
        {
            if (document.GetElement(new ElementId(sheet.TemplateSheetId)) is not ViewSheet template)
                continue;
            foreach (var info in sheet.Views)
                viewLocationService.GetLocation(info, template);
        }
    }

    private Document DocumentAccessProviderDocument => AlneNex.One.SheetGen.Data.DocumentAccessProvider.Instance.CurrentDocument;

    /// <summary>
    /// Puts back the view templates the run swapped for its temporary one.
    /// </summary>
    private void CleanUp(Document document)
    {
        using var transaction = new Transaction(document, "Reset Templates");
        transaction.Start();
        viewTemplateUtils?.RestoreTemplates();
        transaction.Commit();
    }

    private void CatchException(Exception exception)
    {
        logger?.Error(exception);
    }

    /// <summary>
    /// Asks whether to run the action; a yes runs it, and its failure goes to onError. Returns
    /// whether the action ran.
    /// </summary>
    private static bool ShowActionDialog(Document document, string action, Action<Document> onAction, Action<Exception> onError)
    {
        if (TaskDialog.Show(action, action, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) != TaskDialogResult.Yes)
            return false;
        try
        {
            onAction(document);
        }
        catch (Exception ex)
        {
            onError(ex);
        }
        return true;
    }

    private static void ShowError(string message, Exception exception, bool withDetails)
    {
        TaskDialog.Show(message, withDetails ? exception.ToString() : exception.Message);
    }
}
