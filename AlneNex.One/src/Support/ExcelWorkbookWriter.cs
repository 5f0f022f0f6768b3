/*
 * Wraps a Syncfusion XlsIO engine and a single workbook, either opening an existing file or
 * creating a new workbook with the given sheet names. Every constructor calls aljl before using
 * excelEngine. Each created or writable workbook is passed to Singleton198.ciqt, but the read-only
 * one is not. The engine is released only in CustomDispose, which callers must call when finished.
 */
namespace Support
{
    using Syncfusion.XlsIO;
    using System.Collections.Generic;
    using System.IO;

    internal partial class ExcelWorkbookWriter
    {
        private ExcelEngine excelEngine;
        private string workbookPath;
        private IWorkbook workbook;

        public ExcelWorkbookWriter(List<string> workSheetNames)
        {
            this.aljl();
            IWorkbook wrapper = this.excelEngine.Excel.Workbooks.Create(workSheetNames.ToArray());
            Singleton198.ciqt(wrapper);
            Workbook = wrapper;
        }

        public ExcelWorkbookWriter(string filePath, List<string> workSheetNames)
        {
            this.workbookPath = filePath;
            this.aljl();
            IWorkbook wrapper;
            // A missing file is not an error: a new workbook with the listed sheets is created,
            // and the path is kept for Save.
            if (File.Exists(filePath))
            {
                wrapper = this.excelEngine.Excel.Workbooks.Open(filePath);
            }
            else
            {
                wrapper = this.excelEngine.Excel.Workbooks.Create(workSheetNames.ToArray());
                Singleton198.ciqt(wrapper);
            }

            Workbook = wrapper;
        }

        public ExcelWorkbookWriter(string filePath, bool openAsReadOnly = false)
        {
            this.workbookPath = filePath;
            this.aljl();
            IWorkbook wrapper;
            if (openAsReadOnly)
            {
                wrapper = this.excelEngine.Excel.Workbooks.OpenReadOnly(filePath);
                Workbook = wrapper;
            }
            else
            {
                IWorkbook wrapper2 = this.excelEngine.Excel.Workbooks.Open(filePath);
                Singleton198.ciqt(wrapper2);
                Workbook = wrapper2;
            }
        }

        public IWorkbook Workbook
        {
            get => this.workbook;
            set => this.workbook = value;
        }

        public void Save(string filePath = "")
        {
            // If a file exists at the given path, the workbook is saved in place; otherwise it is
            // written to the given path, or to the path given at construction when none is given.
            if ((!string.IsNullOrWhiteSpace(filePath)) && File.Exists(filePath))
            {
                this.Workbook.Save();
            }
            else
            {
                this.Workbook.SaveAs(string.IsNullOrWhiteSpace(filePath) ? this.workbookPath : filePath);
            }
        }

        public void CustomDispose()
        {
            this.excelEngine.Dispose();
        }
    }
}
