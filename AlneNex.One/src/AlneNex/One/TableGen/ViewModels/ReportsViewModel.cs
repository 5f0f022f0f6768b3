/*
 * Exports the issue reports held by the base reports view model to a spreadsheet and, once the
 * file is saved, offers to open its folder. The constructor only sets the window's width on top
 * of what the base constructor sets up.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.Utilities;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace AlneNex.One.TableGen.ViewModels
{
    public class ReportsViewModel : Commons.ViewModels.BaseReportsViewModel
    {
        public ReportsViewModel(List<Report> reports, System.Type type, int width = 1005)
            :base(reports, type)
        {
            Width = width;
        }
        
        public override void ExportToExcel()
        {
            var context = GeneralFunction.GetService<DocumentContext>();
            var appFolder = context.UpdatePath();
            var excelDirectory = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(appFolder, "Exports")).FullName;
            string fileName = PathValidation.GetValidFolderPath(excelDirectory, PathValidation.GetValidFileName(context.ActiveUIDocument), ZqHolder.Value);
            // A null or empty name means no file was chosen, so nothing is written and no folder
            // is opened.
            if (string.IsNullOrEmpty(fileName))
                return;
            var isSaved = SyncfusionExcel.ExportWarnings(Reports.ToList(), Columns, fileName, "Issues");
            // The save result is tested as a boxed bool, so a false or non-bool result skips
            // opening the folder.
            if (isSaved is bool b && b)
            {
                new ExportFinished(System.IO.Path.GetDirectoryName(fileName)).ShowDialog();
            }
        }

    }
}
