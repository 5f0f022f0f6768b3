/*
 * Excel exchange of the sheet and placeholder rows. Export writes one worksheet: the id, number and
 * name of each row, then one column per parameter the row holds (project information columns carry
 * the project information prefix), into an .xlsm file in the export folder. Import reads such a
 * file back: a row with a known id updates that sheet's number, name and parameter values, a row
 * without one becomes a sheet to create, and parameter columns the grid does not show yet are
 * added to it before the values are written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using AlneNex.One.SheetGen.Helpers.Excel;
using AlneNex.One.SheetGen.Models;
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen.Services;

public class ExcelExportImportHandler : IExcelExportImportHandler
{
    public const string IdHeader = "Id";
    public const string NumberHeader = "Sheet Number";
    public const string NameHeader = "Sheet Name";
    public const string WorksheetName = "Sheets";

    private readonly IDialogsService _dialogsService;
    private readonly IPlaceholderRepository _placeholderRepository;
    private readonly ISheetInfoParameterService _sheetParameterService;
    private readonly IPlaceholderSheetParameterService _placeholderParameterService;

    public ExcelExportImportHandler(IDialogsService dialogsService, IPlaceholderRepository placeholderRepository,
        ISheetInfoParameterService sheetParameterService, IPlaceholderSheetParameterService placeholderParameterService)
    {
        _dialogsService = dialogsService;
        _placeholderRepository = placeholderRepository;
        _sheetParameterService = sheetParameterService;
        _placeholderParameterService = placeholderParameterService;
    }

    /// <summary>
    /// The folder exports are written to: the saved export location, else the documents folder.
    /// </summary>
    public string ExportFolder { get; set; }

    /// <summary>
    /// The file the last export wrote.
    /// </summary>
    public string LastExportPath { get; private set; }

    public void ExportToExcel<TSheet>(IList<TSheet> sheets, string fileName) where TSheet : ISheetModel
    {
        var folder = ExportFolder
                     ?? Settings.Load(SettingsStorage.Current).ExportLocation
                     ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, fileName + ".xlsm");

        var columns = sheets.SelectMany(s => s.Parameters ?? new List<ParameterModel>())
            .Where(p => p.Parameter != null)
            .Select(p => p.Parameter)
            .Distinct()
            .ToList();

        using (var engine = new ExcelEngine())
        {
            var workbook = engine.Excel.Workbooks.Create(1);
            var worksheet = workbook.Worksheets[0];
            worksheet.Name = WorksheetName;
            worksheet.Range[1, 1].Text = IdHeader;
            worksheet.Range[1, 2].Text = NumberHeader;
            worksheet.Range[1, 3].Text = NameHeader;
            for (int c = 0; c < columns.Count; c++)
                worksheet.Range[1, c + 4].Text = ColumnHeader(columns[c]);

            for (int r = 0; r < sheets.Count; r++)
            {
                var sheet = sheets[r];
                worksheet.Range[r + 2, 1].Text = sheet.SheetId > 0 ? sheet.SheetId.ToString() : string.Empty;
                worksheet.Range[r + 2, 2].Text = sheet.SheetNumber ?? string.Empty;
                worksheet.Range[r + 2, 3].Text = sheet.Name ?? string.Empty;
                for (int c = 0; c < columns.Count; c++)
                {
                    var value = sheet.Parameters.FirstOrDefault(p => p.Parameter != null && p.Parameter.Equals(columns[c]))?.Value;
                    worksheet.Range[r + 2, c + 4].Text = value?.DisplayValue ?? string.Empty;
                }
            }

            workbook.SaveAs(path);
            workbook.Close();
        }

        LastExportPath = path;
        _dialogsService?.ShowExportFinishedDialog(Labels.ExportFinished, path);
    }

    public bool ImportSheetsFromExcel(Action populateParams)
    {
        var path = AskForWorkbook();
        return path != null && ImportSheetsFromExcel(path, populateParams);
    }

    public bool ImportSheetsFromExcel(string filePath, Action populateParams)
    {
        return Import(filePath, SheetsRepository.Sheets, populateParams, row => new SheetInfo
        {
            SheetNumber = row.Number,
            Name = row.Name,
            UpdateState = UpdateStates.ToAdd
        }, sheet => SheetsRepository.Sheets.Add(sheet), ParametersManagerService.Instance.VisibleSheetParameters,
            (sheets, parameters) => _sheetParameterService.EnsureAndPopulate(sheets, parameters));
    }

    public bool ImportPlaceholdersFromExcel(Action populateParams)
    {
        var path = AskForWorkbook();
        return path != null && ImportPlaceholdersFromExcel(path, populateParams);
    }

    public bool ImportPlaceholdersFromExcel(string filePath, Action populateParams)
    {
        return Import(filePath, _placeholderRepository.GetAll(), populateParams, row => new PlaceholderSheet
        {
            SheetNumber = row.Number,
            Name = row.Name,
            UpdateState = UpdateStates.ToAdd
        }, sheet => _placeholderRepository.Add(sheet), ParametersManagerService.Instance.PinnedParameters,
            (sheets, parameters) => _placeholderParameterService.EnsureAndPopulate(sheets, parameters));
    }

    private sealed record ImportedRow(long Id, string Number, string Name, Dictionary<int, string> Values);

    private static bool Import<TSheet>(string filePath, IList<TSheet> existing, Action populateParams,
        Func<ImportedRow, TSheet> create, Action<TSheet> add, List<SelectionParameter> shownParameters,
        Action<IEnumerable<TSheet>, IEnumerable<SelectionParameter>> populate)
        where TSheet : class, ISheetModel
    {
        if (!File.Exists(filePath))
            return false;

        List<ColumnInfo> columns;
        List<ImportedRow> rows;
        using (var engine = new ExcelEngine())
        {
            var workbook = engine.Excel.Workbooks.Open(filePath);
            var worksheet = workbook.Worksheets[WorksheetName] ?? workbook.Worksheets[0];
            int lastColumn = worksheet.UsedRange.LastColumn;
            int lastRow = worksheet.UsedRange.LastRow;
            if (worksheet.GetCellString(1, 1) != IdHeader)
            {
                workbook.Close();
                return false;
            }

            columns = Enumerable.Range(4, Math.Max(0, lastColumn - 3))
                .Select(c => new ColumnInfo(worksheet.GetCellString(1, c), c))
                .Where(c => c.Header.Length > 0)
                .ToList();
            rows = Enumerable.Range(2, Math.Max(0, lastRow - 1))
                .Select(r => new ImportedRow(
                    long.TryParse(worksheet.GetCellString(r, 1), out var id) ? id : -1,
                    worksheet.GetCellString(r, 2),
                    worksheet.GetCellString(r, 3),
                    columns.ToDictionary(c => c.Index, c => worksheet.GetCellString(r, c.Index))))
                .Where(row => row.Id > 0 || row.Number.Length > 0)
                .ToList();
            workbook.Close();
        }

        // Columns of parameters the document offers but the grid does not show are shown first,
        // so the rows get models to take the values.
        var columnParameters = columns.ToDictionary(c => c.Index, c => FindParameter(c));
        bool parametersAdded = false;
        foreach (var parameter in columnParameters.Values.Where(p => p != null && !shownParameters.Contains(p)))
        {
            shownParameters.Add(parameter);
            parametersAdded = true;
        }

        var touched = new List<(TSheet Sheet, ImportedRow Row)>();
        foreach (var row in rows)
        {
            var sheet = row.Id > 0 ? existing.FirstOrDefault(s => s.SheetId == row.Id) : null;
            if (sheet == null)
            {
                sheet = create(row);
                add(sheet);
            }
            else
            {
                if (!string.IsNullOrEmpty(row.Number))
                    sheet.SheetNumber = row.Number;
                if (!string.IsNullOrEmpty(row.Name))
                    sheet.Name = row.Name;
            }
            touched.Add((sheet, row));
        }

        populate(touched.Select(t => t.Sheet), shownParameters);
        foreach (var (sheet, row) in touched)
        {
            foreach (var (index, parameter) in columnParameters.Where(p => p.Value != null))
            {
                var model = sheet.Parameters.FirstOrDefault(p => p.Parameter != null && p.Parameter.Equals(parameter));
                if (model != null && model.IsModifiable && !parameter.ReadOnly)
                    model.SetValue(row.Values[index], sheet);
            }
        }

        if (parametersAdded)
            populateParams?.Invoke();
        return true;
    }

    private static SelectionParameter FindParameter(ColumnInfo column)
    {
        var label = column.GetColumnLabel();
        return ParametersManagerService.Instance.AllParameters.FirstOrDefault(p =>
            string.Equals(p.Name, label, StringComparison.OrdinalIgnoreCase)
            && (p.Type == SelectionParameterType.ProjectInformation) == column.IsProjectInformation());
    }

    private static string ColumnHeader(SelectionParameter parameter) =>
        parameter.Type == SelectionParameterType.ProjectInformation
            ? ColumnInfo.ProjectInformationPrefix + parameter.Name
            : parameter.Name;

    private static string AskForWorkbook()
    {
        var dialog = new OpenFileDialog { Filter = "Macro Enabled Excel Files (.xlsm)|*.xlsm" };
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
}
