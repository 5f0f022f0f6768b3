/*
 * Reloads the sheet rows from the document for the clear-cache action. The caller has already
 * dropped the rows that matched the document and the modified ones (handed over as
 * ModifiedSheets); the rows still waiting to be added, duplicated or deleted stay. Every document
 * sheet left without a row gets a fresh one, read as the document holds it, with the values of the
 * shown parameter columns. With ClearCache the cached element lists are read again too.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.DI.Interfaces;

namespace AlneNex.One.SheetGen.Services;

public class LoadData : ILoadData
{
    private readonly Document _document;
    private readonly ISheetInfoParameterService _parameterService;

    public LoadData(Document document, ISheetInfoParameterService parameterService)
    {
        _document = document;
        _parameterService = parameterService;
    }

    public List<SheetInfo> ModifiedSheets { get; set; } = new();

    public bool ClearCache { get; set; }

    /// <summary>
    /// True while the rows are being read.
    /// </summary>
    public bool VMRefreshing { get; set; }

    public bool? ShowDialog()
    {
        VMRefreshing = true;
        if (ClearCache)
            ParameterValuesCacheService.Reset();

        var kept = SheetsRepository.Sheets;
        var fresh = new FilteredElementCollector(_document)
            .OfClass(typeof(ViewSheet))
            .Cast<ViewSheet>()
            .Where(sheet => !sheet.IsPlaceholder && kept.All(row => row.SheetId != sheet.Id.Value))
            .Select(SheetsRepository.ToSheetInfo)
            .ToList();
        var parameters = ParametersManagerService.Instance.VisibleSheetParameters;
        _parameterService.EnsureAndPopulate(fresh, parameters);
        _parameterService.UpdateSheetParametersList(fresh, parameters);
        kept.AddRange(fresh);

        VMRefreshing = false;
        return true;
    }
}
