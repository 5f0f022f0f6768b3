/*
 * Shows the tool's messages, errors and per-view results as modal dialogs owned by a single
 * window, so each one blocks until it is closed and stays above that window. The plugin name
 * labels the error dialog. The file name is handed to the results view model for the spreadsheet
 * export.
 */
using System;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.HideInViews.Reports;

namespace AlneNex.One.HideInViews.Services
{
    public class ReportingService(Window window,
        string pluginName,
        string fileName) : IReportingService
    {
        private readonly Window window = window;
        private readonly string pluginName = pluginName;
        private readonly string fileName = fileName;

        public void Report(string message)
        {
            var dialog = new ShowMessage(message, 350, MessageBoxButtons.OK);
            dialog.Owner = window;
            dialog.ShowDialog();
        }

        public void Report(Exception ex)
        {
            string title = ex.GetType().Name;
            string fullName = ex.GetType().FullName;
            // The error window's inner-exception fields are filled from the message of
            // the exception itself and of its inner exception. Each falls back to an empty string.
            string message = ex.Message ?? string.Empty;
            string innerMessage = ex.InnerException?.Message ?? string.Empty;
            string stackTrace = ex.StackTrace ?? string.Empty;

            var dialog = new ErrorWindow(title, fullName, message, innerMessage, stackTrace, pluginName);
            dialog.Owner = window;
            dialog.ShowDialog();
        }

        public void Report(System.Collections.Generic.List<HideInViewsReport> reports, string title)
        {
            // An empty result list shows no window at all.
            if (reports.Count == 0)
                return;

            // The rows are cast to the base Report type, and the concrete report type is passed
            // alongside them together with a width of 800.
            var vm = new ReportsViewModel(reports.Cast<Report>().ToList(), typeof(HideInViewsReport), fileName, 800);

            var dialog = new ReportsWindow(vm, false);
            dialog.Title = title;
            dialog.Owner = window;
            dialog.ShowDialog();
        }
    }
}
