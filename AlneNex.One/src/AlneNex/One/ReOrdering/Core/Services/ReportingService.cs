/*
 * Collects Report messages into one shared list and exports it to a spreadsheet. Init must be
 * called before anything arrives, since it subscribes to the ReportingService channel. Dispose
 * removes that subscription. Each received report is appended to the singleton's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Models.Reports;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using Support;

namespace AlneNex.One.ReOrdering.Core.Services
{
    public class ReportingService : BaseReportsViewModel
    {
        #region Fields
        private static ReportingService _instance;
        #endregion

        #region Constructors
        protected ReportingService(List<Report> reports, Type reportType) : base(reports, reportType)
        {
            PingsPerMinute = 850;
        } 
        #endregion

        /// <summary>
        /// How often per minute the reports window polls for new rows.
        /// </summary>
        public int PingsPerMinute { get; set; }

        #region SingletonElements


        internal static ReportingService Instance => _instance ?? (_instance = new ReportingService(new List<Report>(), typeof(FailedParameterReport)));

        
        #endregion

        #region PublicMethods

        public void Init()
        {
            EventAggregator.Instance.Subscribe<Report>(this, OnReportReceived, Context.ReportingService);
        }

        public void UpdateColumnsForType(Type reportType)
        {
            Columns = GetColumns(reportType);
        }
        #endregion


        protected override void Dispose(bool disposing)
        {

            EventAggregator.Instance.Unsubscribe<Report>(this, Context.ReportingService);
        }

        #region Handlers

        private void OnReportReceived(Report report)
        {
            // The report goes to the singleton's list even if another instance was subscribed, so
            // all reports end up in one place.
            Instance.Reports.Add(report);
            
        } 
        #endregion


        public override void ExportToExcel()
        {
            // Only the first report's type decides the export, and only the FailedParameterReport
            // entries are then exported. An empty list exports nothing.
            if (Reports.FirstOrDefault()?.GetType() == typeof(FailedParameterReport))
            {
                ReportExcelExporter.Export(Reports.OfType<FailedParameterReport>());
              
            }

        }
    }
}
