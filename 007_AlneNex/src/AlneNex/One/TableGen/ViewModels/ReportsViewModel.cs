/*
 * Exports the issue reports held by the base reports view model to a spreadsheet and, once the
 * file is saved, offers to open its folder. The constructor only adds a report column width to
 * what the base constructor sets up.
 */
using AlneNex.One.Commons.Models;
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
            ReportColumnWidth = width;
        }
        
        public override void ExportToExcel()
        {
            var appFolder = ServiceLocator.GetService<DocumentContext>().UpdatePath();
            var excelDirectory = DgnOps.ExportsSubFolderPath(appFolder);
            string fileName = DirectoryExtender.GetFile("", excelDirectory, ZqHolder.Value);
            // A null or empty name means no file was chosen, so nothing is written and no folder
            // is opened.
            if (string.IsNullOrEmpty(fileName))
                return;
            var isSaved = ReportExcel.SaveXLSX(Reports.ToList(), ReportsGrid, fileName, "Issues");
            // The save result is tested as a boxed bool, so a false or non-bool result skips
            // opening the folder.
            if (isSaved is bool b && b)
            {
                PathExtender.AppOpenMessage(System.IO.Path.GetDirectoryName(fileName));
            }
        }

    }
}
