/*
 * Shows a read-only grid of per-parameter rows, each holding a name, a planned action and an error
 * message, and exports them to a spreadsheet. ReportInfo supplies the rows, and AddReport builds
 * one from a ParameterInfo and a message. The window binds the caller's list and renames the
 * action column for family reports. Export runs only when the grid has rows and a path comes back,
 * and it opens a completion dialog once the file is written.
 */
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public class ReportInfo
    {
        public ReportInfo(string paramName, string updateSate, string errorMessage, bool isFamily = false)
        {
            ParameterName = paramName;
            UpdateState = updateSate;
            ErrorMessage = errorMessage;
            // Header defaults to "Action". AddReport never passes isFamily, so rows built there
            // always carry "Action".
            Header = "Action";
            if (isFamily)
                Header = "Family Name";
        }
        public string ParameterName { get; set; }
        public string UpdateState { get; set; }
        public string ErrorMessage { get; set; }
        public string Header { get; set; }

        internal static void AddReport(List<ReportInfo> reportInfo, ParameterInfo paramModel, string msg)
        {
            ReportInfo row = new ReportInfo(paramModel.Name, DescribeUpdateState(paramModel.UpdateState), msg);
            reportInfo.Add(row);
        }
        /// <summary>
        /// Maps the four handled states to verbs. Any other state yields an empty string, so that
        /// row's action cell shows blank.
        /// </summary>
        internal static string DescribeUpdateState(UpdateStates state)
        {
            string result = "";
            switch (state)
            {
                case UpdateStates.ToCreate:
                    result = "Create";
                    break;
                case UpdateStates.ToDelete:
                    result = "Delete";
                    break;
                case UpdateStates.ToDuplicate:
                    result = "Duplicate";
                    break;
                case UpdateStates.Modified:
                    result = "Modify";
                    break;
                default:
                    break;
            }
            return result;
        }
    }
    /// <summary>
    /// Interaction logic for UIReport.xaml
    /// </summary>
    public partial class UIReport : AlneNexWindow
    {
        #region Constructor
        public UIReport(List<ReportInfo> reportInfo, bool isFamily = false)
        {
            InitializeComponent();
            ReportGrid.ItemsSource = reportInfo;
            if (isFamily)
                ActionColumn.Header = "Family Name";
            else
                ActionColumn.Header = "Action";
        }
        #endregion

        #region Onclik Commands
        //To Show Saved Issue Report
        private void btnSaveIssue_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing on an empty grid. The file name is built from the model stamp, and a
            // blank path ends the export with no file written.
            if (ReportGrid.Items.Count > 0)
            {
                var date = AlneNexFileManager.GetRevitModelStamp();
                var path = AlneNexFileManager.SaveInDesktop().Save(CommonMessages.ReportValidityParameterName(date));

                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Every grid item comes from the bound List<ReportInfo>, so the cast back to
                    // ReportInfo holds.
                    List<ReportInfo> _errors = ReportGrid.Items.Cast<ReportInfo>().ToList();
                    if (ExcelReports.CreateScheduleEntities<ReportInfo>.ToExcel(_errors, path))
                    {
                        // Shown only when ToExcel reports success. It is given an "Errors" folder
                        // beside the saved file plus the file path, and this window is set as its
                        // owner.
                        var exportUI = new ExportFinished(Path.Combine(Path.GetDirectoryName(path), "Errors"), path);
                        exportUI.Owner = this;
                        var result = exportUI.ShowDialog();
                    }
                }

            }
        }
        //To Close
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

    }
}
