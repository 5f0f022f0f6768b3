/*
 * Backs the aligner's reports window: its width, and the export of the rows to a workbook whose
 * path the user picks in a save dialog proposing the report file name. A cancelled dialog writes
 * nothing; a written workbook is announced with its path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using Support;

namespace AlneNex.One.ViewAligner.ViewModels
{
    public class ReportsViewModel : BaseReportsViewModel
    {
        private readonly string excelFileName;

        public ReportsViewModel(List<Report> reports, Type type, string excelFileName, int width = 1005) : base(reports, type)
        {
            Width = width;
            this.excelFileName = excelFileName;
        }

        public override void ExportToExcel()
        {
            var path = PathValidation.GetValidFolderPath(string.Empty, excelFileName, ZqHolder.Value);
            if (string.IsNullOrEmpty(path))
                return;

            if (SyncfusionExcel.ExportWarnings(Reports.ToList(), ReportColumn.GetColumns(ItemType), path, "Issues"))
                new ExportFinished(path).ShowDialog();
        }
    }
}
