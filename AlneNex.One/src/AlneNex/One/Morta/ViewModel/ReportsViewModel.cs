/*
 * Shows a list of issue reports at a set width, which defaults to 1005, and can export them to a
 * spreadsheet sheet named Issues.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.UI.Windows;

namespace AlneNex.One.Morta.ViewModel
{
    public class ReportsViewModel:BaseReportsViewModel
    {
        public ReportsViewModel(List<Report> reports,  System.Type type,int width=1005 ):base( reports, type) {
            this.Width = width;  
        }
        public override void ExportToExcel() {
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = "Morta_Warnings", DefaultExt = ".xlsx", Filter = "Excel (*.xlsx)|*.xlsx" };
            string path = dialog.ShowDialog() == true ? dialog.FileName : null;
            // An empty or null path, as when the save dialog returns none, skips both the export
            // and the message.
            if (!string.IsNullOrEmpty(path)) {
                bool result = SyncfusionExcel.ExportWarnings(this.Reports.ToList(), this.Columns, path, "Issues");
                bool? DoesExist = result && ShowMessage.Show(path, MessageBoxButtons.YesNo) && System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true }) != null; } }    }
}
