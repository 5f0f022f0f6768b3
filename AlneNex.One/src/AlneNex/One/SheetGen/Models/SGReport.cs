/*
 * Defines the failure and warning reports that are shown in grids and written to spreadsheets.
 * Each Report attribute gives a column's localized key, width and width unit. The sheet generator
 * reports write a styled, localized header row when asked for row 1, and they write their three
 * values one worksheet row lower. For example, row 1 puts headers in worksheet row 1 and data in
 * row 2, while row 4 puts data in row 5. Revision and sheet set reports derive from Report
 * directly and take no part in this spreadsheet writing.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.LanguageDictionary;
using Syncfusion.XlsIO;
namespace AlneNex.One.SheetGen.Models;

public class SGReport : SheetGenReport
{
    private string _parameterName;
    private string _parameterType;
    private string _warning;

    /// <summary>
    /// A parameter-not-found warning: the localized template receives the parameter name as {0},
    /// and the category names the kind of parameter. The state is always Warning.
    /// </summary>
    internal static SGReport Instance(BaseParameter parameter, string category)
    {
        var sgReport = new SGReport
        {
            ParameterName = parameter.Name,
            ParameterType = category,
            ReportState = ReportStates.Warning,
            Warning = string.Format(LangDictReport.ParameterNotFound, parameter.Name)
        };

        return sgReport;
    }

    /// <summary>
    /// Pixel columns keep a fixed width of 150, while the Star message column fills what is left.
    /// </summary>
    [Report("Report-ParameterName", 150, DataGridLengthUnitType.Pixel)]
    public string ParameterName
    {
        get => _parameterName;
        set => _parameterName = value;
    }

    [Report("Report-ParameterType", 150, DataGridLengthUnitType.Pixel)]
    public string ParameterType
    {
        get => _parameterType;
        set => _parameterType = value;
    }

    [Report("Report-Message", 1, DataGridLengthUnitType.Star)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }

    /// <summary>
    /// Calling base first writes the headers when row is 1. Values then go to columns 1 to 3 of
    /// worksheet row row+1, matching the header order.
    /// </summary>
    public override void SetValuesOnExcel(IWorksheet worksheet, int row)
    {
        base.SetValuesOnExcel(worksheet, row);
        worksheet.Range[row + 1, 1].Text = ParameterName;
        worksheet.Range[row + 1, 2].Text = ParameterType;
        worksheet.Range[row + 1, 3].Text = Warning;
    }

    /// <summary>
    /// Fills worksheet row 1, columns 1 to 3, with localized names, the named header style and
    /// wrapped text.
    /// </summary>
    protected override void CreateHeaders(IWorksheet worksheet)
    {
        worksheet.Range[1, 1].Text = LangDictReport.ParameterName;
        worksheet.Range[1, 1].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 1].CellStyle.WrapText = true;
        worksheet.Range[1, 2].Text = LangDictReport.ParameterType;
        worksheet.Range[1, 2].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 2].CellStyle.WrapText = true;
        worksheet.Range[1, 3].Text = Labels.Warning;
        worksheet.Range[1, 3].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 3].CellStyle.WrapText = true;
    }
}

public class FailedViewReport : SheetGenReport
{
    private string _viewName;
    private string _viewType;
    private string _warning;

    public FailedViewReport()
    {
    }

    /// <summary>
    /// A view that could not be duplicated in the given way.
    /// </summary>
    public FailedViewReport(ViewManagerView view, string duplication)
    {
        _viewName = view.ViewName;
        _viewType = view.ViewTypeName;
        _warning = string.Format(LangDictSG.ViewCanNotDuplicated, duplication);
        ReportState = ReportStates.Warning;
    }

    [Report("Report-ViewName", 150, DataGridLengthUnitType.Pixel)]
    public string ViewName
    {
        get => _viewName;
        set => _viewName = value;
    }

    [Report("Report-ViewType", 150, DataGridLengthUnitType.Pixel)]
    public string ViewType
    {
        get => _viewType;
        set => _viewType = value;
    }

    [Report("Report-Message", 1, DataGridLengthUnitType.Star)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }

    /// <summary>
    /// Uses the same layout as SGReport: view name, view type and warning go in columns 1 to 3 of
    /// row row+1.
    /// </summary>
    public override void SetValuesOnExcel(IWorksheet worksheet, int row)
    {
        base.SetValuesOnExcel(worksheet, row);
        worksheet.Range[row + 1, 1].Text = ViewName;
        worksheet.Range[row + 1, 2].Text = ViewType;
        worksheet.Range[row + 1, 3].Text = Warning;
    }

    protected override void CreateHeaders(IWorksheet worksheet)
    {
        worksheet.Range[1, 1].Text = Labels.ViewName;
        worksheet.Range[1, 1].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 1].CellStyle.WrapText = true;
        worksheet.Range[1, 2].Text = LangDictReport.ViewType;
        worksheet.Range[1, 2].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 2].CellStyle.WrapText = true;
        worksheet.Range[1, 3].Text = Labels.Warning;
        worksheet.Range[1, 3].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 3].CellStyle.WrapText = true;
    }
}

public class FailedSheetReport : SheetGenReport
{
    private string _sheetNumber;
    private string _sheetName;
    private string _warning;

    [Report("Report-SheetNumber", 150, DataGridLengthUnitType.Pixel)]
    public string SheetNumber
    {
        get => _sheetNumber;
        set => _sheetNumber = value;
    }

    [Report("Report-SheetName", 150, DataGridLengthUnitType.Pixel)]
    public string SheetName
    {
        get => _sheetName;
        set => _sheetName = value;
    }

    /// <summary>
    /// Unlike the other message columns, this one asks the grid to wrap its text.
    /// </summary>
    [Report("Report-Message", 1, DataGridLengthUnitType.Star, WrapText = true)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }

    /// <summary>
    /// Writes sheet number, sheet name and warning to row row+1, after the base has written headers
    /// when row is 1.
    /// </summary>
    public override void SetValuesOnExcel(IWorksheet worksheet, int row)
    {
        base.SetValuesOnExcel(worksheet, row);
        worksheet.Range[row + 1, 1].Text = SheetNumber;
        worksheet.Range[row + 1, 2].Text = SheetName;
        worksheet.Range[row + 1, 3].Text = Warning;
    }

    /// <summary>
    /// The third header uses the message term, not the warning term that the other reports use.
    /// </summary>
    protected override void CreateHeaders(IWorksheet worksheet)
    {
        worksheet.Range[1, 1].Text = LangDictReport.SheetNumber;
        worksheet.Range[1, 1].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 1].CellStyle.WrapText = true;
        worksheet.Range[1, 2].Text = LangDictReport.SheetName;
        worksheet.Range[1, 2].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 2].CellStyle.WrapText = true;
        worksheet.Range[1, 3].Text = LangDictReport.ErrorMessage;
        worksheet.Range[1, 3].CellStyleName = "AlneNexHeaderStyle";
        worksheet.Range[1, 3].CellStyle.WrapText = true;
    }
}

/// <summary>
/// Derives from Report rather than SheetGenReport, so the header and row writing above does not
/// apply to it.
/// </summary>
public class FailedRevisionReport : Report
{
    private string _revisionName;
    private string _warning;

    [Report("Report-RevisionName", 250, DataGridLengthUnitType.Pixel)]
    public string RevisionName
    {
        get => _revisionName;
        set => _revisionName = value;
    }

    [Report("Report-Message", 1, DataGridLengthUnitType.Star)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }
}

public class FailedSheetSetReport : Report
{
    private string _sheetSetName;
    private string _warning;

    /// <summary>
    /// The column header reuses the view set key for sheet set names.
    /// </summary>
    [Report("Report-ViewSetHeader", 200, DataGridLengthUnitType.Pixel)]
    public string SheetSetName
    {
        get => _sheetSetName;
        set => _sheetSetName = value;
    }

    [Report("Report-Message", 1, DataGridLengthUnitType.Star)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }
}
