/*
 * The rest of SheetInfoCreator2: making the sheet itself. A row with a template sheet is duplicated
 * from it through the sheet authoring service, with or without its views, legends and schedules as
 * the row's template says; a row without one becomes a new sheet with the chosen title block. A row
 * made from a placeholder first removes the placeholder, which holds the number. After the sheet
 * exists its details are kept, its title block is set and its revisions are assigned.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Core.Models;
using AlneNex.Revit.SheetsAndViews.Models;

namespace Support;

internal partial class SheetInfoCreator2
{
    private SheetInfo _currentSheet;

    public IReadOnlyDictionary<long, SheetDetails> SheetCreationContexts => _sheetCreationContexts;

    /// <summary>
    /// A sub-transaction only when a transaction is open; otherwise null and the caller neither
    /// commits nor rolls back.
    /// </summary>
    private void StartSubTransaction(SheetInfo sheetInfo, out SubTransaction subTransaction)
    {
        subTransaction = null;
        if (!_document.IsModifiable)
            return;
        subTransaction = new SubTransaction(_document);
        subTransaction.Start();
    }

    private SheetCreationResult<SheetInfo> CreateSheet(SheetInfo sheetInfo)
    {
        _currentSheet = sheetInfo;
        var result = new SheetCreationResult<SheetInfo>(sheetInfo) { CreatedSheetId = ElementId.InvalidElementId };
        var template = sheetInfo.Template ?? new SheetTemplate { TemplateSheetId = sheetInfo.TemplateSheetId };

        // The placeholder holds the number the new sheet takes, so it goes first.
        if (template.PlaceholderId > 0 && _document.GetElement(new ElementId(template.PlaceholderId)) is ViewSheet { IsPlaceholder: true })
            _document.Delete(new ElementId(template.PlaceholderId));

        if (template.TemplateSheetId > 0)
        {
            var settings = new DuplicateSheetSettings
            {
                SheetName = sheetInfo.Name,
                SheetNumber = sheetInfo.SheetNumber,
                DuplicateOption = template.PopulateViews
                    ? DuplicateSheetOption.DuplicateSheetWithViewsOnly
                    : DuplicateSheetOption.DuplicateEmptySheet,
                SkipLegends = !template.KeepLegends,
                SkipSchedules = !template.KeepSchedules
            };
            var operation = _sheetAuthService.DuplicateSheet(template.TemplateSheetId, settings);
            result.CreationMethod = CreationMethod.DirectDuplicate;
            if (operation.IsSuccess)
                result.CreatedSheetId = new ElementId(operation.Value.SheetId);
        }
        else
        {
            var settings = new CreateSheetSettings
            {
                SheetName = sheetInfo.Name,
                SheetNumber = sheetInfo.SheetNumber,
                TitleBlockTypeId = template.TitleBlockTypeId
            };
            var operation = _sheetAuthService.CreateSheet(settings);
            result.CreationMethod = CreationMethod.Normal;
            if (operation.IsSuccess)
                result.CreatedSheetId = new ElementId(operation.Value.SheetId);
        }

        if (result.IsSuccess)
            sheetInfo.SheetId = sheetInfo.OriginalId = result.CreatedSheetId.Value;
        return result;
    }

    /// <summary>
    /// Keeps the created sheet's title block and detailing for later steps of the run.
    /// </summary>
    private void UpdateSheetDetails(SheetInfo sheetInfo)
    {
        var sheet = _document.GetElement(new ElementId(sheetInfo.SheetId)) as ViewSheet;
        if (sheet == null)
            return;
        _sheetCreationContexts[sheetInfo.SheetId] = new SheetDetails
        {
            TitleBlock = sheet.FindTitleBlocks().FirstOrDefault()
        };
    }

    /// <summary>
    /// Gives the sheet the title block type chosen in the row's title block column, when one is
    /// chosen and differs from the sheet's, or removes it when "None" is chosen: a new sheet once
    /// it is made, a changed one when its values are written.
    /// </summary>
    private void UpdateTitleBlock(ViewSheet sheet) => UpdateTitleBlock(_currentSheet, sheet);

    private void UpdateTitleBlock(SheetInfo row, ViewSheet sheet)
    {
        var chosen = row?.Parameters
            .FirstOrDefault(p => p.Parameter != null && p.Parameter.IsTitleBlockBuiltIn())?.Value as ParameterIdValue;
        var existing = sheet.FindTitleBlocks().FirstOrDefault();
        if (chosen == null || chosen.Id == 1 || existing?.Symbol?.Id.Value == chosen.Id)
            return;
        _titleBlockUpdateService.ChangeTitleBlock(sheet, existing, chosen.Id);
    }

    /// <summary>
    /// The revisions selected for the row become the sheet's additional revisions.
    /// </summary>
    private void SetRevisionParameters(SheetInfo sheet, ViewSheet rvtSheet)
    {
        var selected = sheet.RevisionInfo?.SelectedRevisions
            .Where(r => r.IsSelected && !r.IsHidden && r.RevisionId > 0)
            .Select(r => new ElementId(r.RevisionId))
            .ToList();
        if (selected == null || selected.Count == 0)
            return;
        rvtSheet.SetAdditionalRevisionIds(selected);
    }
}
