/*
 * Gathers report rows into one shared ReportingService instance and exports them to a spreadsheet.
 * After Init subscribes, every Report published under the ReportingService context is appended to
 * the singleton's Reports, and Dispose unsubscribes. ExportToExcel picks the row type from the
 * first item of Reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using Support;

namespace AlneNex.One.SheetGen.Services;

public class ReportingService : BaseReportsViewModel
{
    private static ReportingService s_sgInstance;

    protected ReportingService(List<Report> reports, System.Type reportType) : base(reports, reportType)
    {
        Width = 850;
    }

    public static ReportingService Instance
    {
        get
        {
            if (s_sgInstance == null)
            {
                // Starts empty with SGReport as the report type; UpdateColumnsForType can switch
                // the column headers later.
                s_sgInstance = new ReportingService(new List<Report>(), typeof(SGReport));
            }

            return s_sgInstance;
        }
    }
    
    public void Init()
    {
        EventAggregator.Instance.Subscribe<Report>(this, onReportRow, Context.ReportingService);
    }

    public void UpdateColumnsForType(System.Type reportType)
    {
        // The columns are read from the given type's [Report] properties.
        Columns = GetColumns(reportType);
    }

    protected override void Dispose(bool disposing)
    {
        EventAggregator.Instance.Unsubscribe<Report>(this, Context.ReportingService);
    }

    public void AddReports(ObservableCollection<Report> reports)
    {
        foreach (var report in reports)
            Reports.Add(report);
    }

    /// <summary>
    /// Writes the rows gathered so far to a new workbook in the folder; nothing is written when
    /// there are none.
    /// </summary>
    public void WriteToExcelReport(DirectoryInfo folder)
    {
        var rows = Reports.OfType<SheetGenReport>().ToList();
        if (rows.Count == 0)
            return;
        folder.Create();
        ExcelGeneration.Generate(rows, Path.Combine(folder.FullName, $"Report_{DateTime.Now:yyyyMMdd_HHmmss_fff}.xlsx"));
    }

    private void onReportRow(Report report)
    {
        // Rows are added to Instance rather than this, so they always land in the singleton.
        Instance.Reports.Add(report);
    }
    
    /// <summary>
    /// Generate Report
    /// </summary>
    public override void ExportToExcel()
    {
        // Only the first item's exact runtime type is compared, and only the items of that type
        // are exported; any other type, or an empty list, exports nothing.
        if (Reports.FirstOrDefault()?.GetType() == typeof(SGReport))
        {
            ExcelGeneration.Generate(Reports.OfType<SGReport>());
        }
        else if (Reports.FirstOrDefault()?.GetType() == typeof(FailedViewReport))
        {
            ExcelGeneration.Generate(Reports.OfType<FailedViewReport>());
        }
        else if (Reports.FirstOrDefault()?.GetType() == typeof(FailedSheetReport))
        {
            ExcelGeneration.Generate(Reports.OfType<FailedSheetReport>());
        }
    }
}
