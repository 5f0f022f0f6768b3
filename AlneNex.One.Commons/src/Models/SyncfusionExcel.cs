/*
 * Writes workbook models to Excel files through Syncfusion XlsIO. Export walks each model workbook
 * and opens a fresh Excel engine for it. It creates one sheet per model worksheet, with the same
 * names, and hands each pair to EditWorkSheet. EditWorkSheet writes the cells, merges ranges and
 * applies fitting and filters. ExportWarnings is the one-call path: it turns report rows into cell
 * ranges, runs that export and returns IsSuccess.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Interfaces;
using Syncfusion.XlsIO;
using AlneNex.One.Commons.Models.Exceptions;

namespace AlneNex.One.Commons.Models
{
    /// <inheritdoc />
    public class SyncfusionExcel : ExcelBase, IExcelExporter
    {
        /// <inheritdoc />
        public SyncfusionExcel(Workbook workbook, bool closeWorkbook = true)
        {
            // The single workbook is wrapped in a list so both constructors feed the same Export
            // loop.
            Workbooks = new List<Workbook>();
            Workbooks.Add(workbook);
            CloseWorkbook = closeWorkbook;
        }

        /// <inheritdoc />
        public SyncfusionExcel(List<Workbook> workbooks, bool closeWorkbook = true)
        {
            Workbooks = new List<Workbook>();
            Workbooks.AddRange(workbooks);
            CloseWorkbook = closeWorkbook;
        }

        /// <inheritdoc />
        public void Export()
        {
            try
            {
                foreach (Workbook dWorkbook in Workbooks)
                {
                    // Each workbook gets its own engine, disposed at the end of its iteration, so
                    // nothing is shared between files.
                    using (var excelEngine = new ExcelEngine())
                    {
                        //Instantiate the excel application object
                        var application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2013;
                        //A new workbook is created
                        var sheetNames = new List<string>();
                        sheetNames.AddRange(dWorkbook.Worksheets.Select(d => d.Name));
                        // Sheets are created up front in model order, so the index counter below
                        // pairs the nth Syncfusion sheet with the nth model worksheet.
                        var excelWorkbook = application.Workbooks.Create(sheetNames.ToArray());

                        var style = excelWorkbook.Styles.Add("Default Style");
                        SyncfusionBaseStyle.CreateStyles(excelWorkbook);
                        var sheetIndex = 0;
                        foreach (Worksheet dWorksheet in dWorkbook.Worksheets)
                        {
                            var worksheet = excelWorkbook.Worksheets[sheetIndex];
                            sheetIndex++;
                            EditWorkSheet(worksheet, dWorksheet);
                        }

                        // Without a file name the built workbook is closed unsaved, so no file is
                        // produced for it.
                        if (!string.IsNullOrEmpty(dWorkbook.FilePath))
                        {
                            excelWorkbook.SaveAs(dWorkbook.FilePath);
                        }
                        else
                        {
                            excelWorkbook.Close();
                        }
                    }
                }
                // Success is set only after every workbook has been saved or closed without an
                // exception.
                IsSuccess = true;
            }
            catch (IOException e)
            {
                // An IOException, for example a target file already open elsewhere, is shown to
                // the user and leaves IsSuccess as it was.
                NotificationHelper.Alert(e.Message);
            }
            catch (Exception exc)
            {
                // Any other failure is logged and marks the export as failed.
                GeneralFunction.GetService<ICustomLogger>()?.Log(exc);
                IsSuccess = false;
            }
        }

        /// <inheritdoc />
        public void AddWorkSheet(IWorkbook workbook, Worksheet dWorksheet)
        {
            EditWorkSheet(workbook.Worksheets.Create(dWorksheet.Name), dWorksheet);
        }

        /// <inheritdoc />
        public void EditWorkSheet(IWorksheet worksheet, Worksheet dWorksheet)
        {
            // Row and column numbers are used as given, one-based as Syncfusion expects, and the
            // style is applied even when the cell gets no content.
            for (int i = 1; i <= dWorksheet.Cells.Count; i++)
            {
                var dCell = dWorksheet.Cells[i - 1];
                var tRange = worksheet.Range[dCell.RowIndex, dCell.ColumnIndex];
                tRange.CellStyleName = dCell.StyleName;
                // A non-empty Value wins over a hyperlink, and a cell with neither keeps only its
                // style.
                if (!string.IsNullOrEmpty(dCell.Value))
                {
                    tRange.Text = dCell.Value;
                }
                else if (dCell.Hyperlink != null)
                {
                    var hyperlink = worksheet.HyperLinks.Add(tRange);
                    hyperlink.Type = HyperLinkType.Url;
                    hyperlink.Address = dCell.Hyperlink.Address;
                    hyperlink.TextToDisplay = dCell.Hyperlink.TextToDisplay;
                }
            }

            // Merging runs after all cells are written, and each merge spans from the start row
            // and column to LastRow and LastColumn.
            foreach (var dMergeRange in dWorksheet.MergeCells)
            {
                worksheet.Range[dMergeRange.StartRow, dMergeRange.StartColumn, dMergeRange.EndRow,
                    dMergeRange.EndColumn].Merge();
            }

            if (dWorksheet.AutofitRows)
            {
                worksheet.UsedRange.AutofitRows();
                // Each row gets 20 pixels more than its fitted height, from row 1 up to the row
                // count; for example, a 15-pixel row becomes 35 pixels.
                for (var i = 1; i <= worksheet.Rows.Count(); i++)
                {
                    var rowHeight = worksheet.GetRowHeightInPixels(i);
                    worksheet.SetRowHeightInPixels(i, rowHeight + 20);
                }
            }

            if (dWorksheet.AutofitColumns)
            {
                worksheet.UsedRange.AutofitColumns();
            }

            // The AutoFilter flag turns on an autofilter over the used range.
            if (dWorksheet.AutoFilter)
            {
                worksheet.AutoFilters.FilterRange = worksheet.UsedRange;
            }
        }

        public static bool ExportWarnings(List<Report> reportInfo, List<ReportColumn> columns, string filePath, string worksheetName="Issues")
        {
            var workbook = new Workbook(filePath);
            var worksheet = new Worksheet(worksheetName);
            worksheet.ActiveCell = true;
            worksheet.AutofitColumns = true;
            worksheet.AutofitRows = true;
            workbook.Worksheets.Add(worksheet);
            worksheet.Cells = Report.ConvertToRange(reportInfo, columns);
            var excelExporter = new SyncfusionExcel(workbook);
            excelExporter.Export();
            return excelExporter.IsSuccess;
        }
    }
}
