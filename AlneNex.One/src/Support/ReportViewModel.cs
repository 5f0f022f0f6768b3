/*
 * Single shared report list that collects reports published on the reporting context and can
 * export them to Excel. Init subscribes and Dispose unsubscribes, so reports arrive only between
 * those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;

namespace Support;

internal class ReportViewModel : BaseReportsViewModel
{
  private static ReportViewModel _instance;

  protected ReportViewModel(List<Report> reports, Type reportType) : base(reports, reportType)
  {
    Width = 850;
  }

  internal static ReportViewModel Instance
  {
    get
    {
      if (_instance == null)
        _instance = new ReportViewModel(new List<Report>(), typeof(OFReport));

      return _instance;
    }
  }

  public void Init()
  {
    EventAggregator.Instance.Subscribe<Report>(this, OnReportPublished, Context.ReportingService);
  }

  public void UpdateColumnsForType(Type reportType)
  {
    Columns = GetColumns(reportType);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
      EventAggregator.Instance.Unsubscribe<Report>(this, Context.ReportingService);
  }

  /// <summary>
  /// Adds to the shared instance, not to this object, so reports always land in the list the
  /// singleton exposes.
  /// </summary>
  private void OnReportPublished(Report report)
  {
    Instance.Reports.Add(report);
  }

  /// <summary>
  /// Does nothing when no reports have been collected; otherwise the first report's type
  /// decides whether all are cast to OFReport and exported.
  /// </summary>
  public override void ExportToExcel()
  {
    if (Reports.FirstOrDefault()?.GetType() == typeof(OFReport))
      ExcelExporter.Export(Reports.Cast<OFReport>());
  }
}
