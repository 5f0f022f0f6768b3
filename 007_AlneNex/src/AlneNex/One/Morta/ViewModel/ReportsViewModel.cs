/*
 * Shows a list of issue reports at a set width, which defaults to 1005, and can export them to a
 * spreadsheet sheet named Issues.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Morta.UI.Views;

namespace AlneNex.One.Morta.ViewModel
{
    public class ReportsViewModel:BaseReportsViewModel
    {
        public ReportsViewModel(List<Report> reports,  System.Type type,int width=1005 ):base( reports, type) {
            this.Width = (double)width;  
        }
        public override void ExportToExcel() {
            string path = FileHelpers.GetPathFromSave("Morta_Warnings", false, false);
            // An empty or null path, as when the save dialog returns none, skips both the export
            // and the message.
            if (!string.IsNullOrEmpty(path)) {
                bool result = ExcelFunctions.ExportToExcel(this.ReportList.ToList(),this.ExcelColumnHeaders , path, "Issues");
                bool? DoesExist = DialogHelper.ShowMessageAndOpenDocument(path); } }    }
}
