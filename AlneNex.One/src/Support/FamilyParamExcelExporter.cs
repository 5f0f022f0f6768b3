/*
 * Exports parameter definitions to a standard Excel workbook and reads them back from the first
 * worksheet of a chosen file. Export asks for a .xlsx or .xls path and hands off to the shared
 * ExportToExcel with macros turned off. Import starts from the list held in
 * ParameterInfoListHolder and replaces it only when a workbook opens and is read. If the user
 * cancels, or reading fails, the caller gets that held list back.
 */
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.Revit.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal partial class FamilyParamExcelExporter : ParameterTransferBase
    {
        public bool HasFormulaColumn { get; set; } = true;

        #region Constructor
        public FamilyParamExcelExporter(Autodesk.Revit.DB.Document document, ICustomLogger logger) : base(document, logger)
        {

        }

        #endregion Constructor

        public void AddHeaders(IWorksheet worksheet)
        {
            // This runs before columnMapping is read, so the header names are taken after
            // population.
            PopulateParameterInfos();

            AddHeaders(worksheet, columnMapping.Keys.ToList());
        }

        #region Export Methods
        public void ExportToExcel(List<ParameterInfo> parametersToExport, bool openExcel)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            var filter = "Excel Files(.xlsx)|*.xlsx|Excel 2010(.xls)|*.xls";

            string fullFileName = UiInteractions.GetFileNameToSave(filter, folder);

            // The exporter passes itself to the shared routine. It uses isMacroEnabled false,
            // unlike the .xlsm exporter.
            ExportToExcel(this, parametersToExport, fullFileName, isMacroEnabled: false, openExcel);
        }
        #endregion

        #region Import methods

        public List<ParameterInfo> ImportFromExcel(ref bool isCancelled)
        {
            var newParams = ParameterInfoListHolder.ParameterInfos;

            var fileName = UiInteractions.GetFileNameToOpen("Excel Files(.xlsx)|*.xlsx|Excel 2010(.xls)|*.xls");

            if (System.String.IsNullOrEmpty(fileName) == false)
            {
                try
                {
                    using (var excelEngine = new ExcelEngine())
                    {
                        var application = excelEngine.Excel;

                        application.DefaultVersion = ExcelVersion.Excel2013;

                        var workbook = application.Workbooks.Open(fileName);

                        if (workbook != null)
                        {
                            var worksheet = workbook.Worksheets[0];

                            // With this off, the used range follows cell content only, so cells
                            // that are formatted but empty don't add extra rows to the read.
                            worksheet.UsedRangeIncludesFormatting = false;

                            newParams = ReadParameterSheet(worksheet);
                        }
                    }

                    // This is logged after the engine is disposed, and it also runs when Open
                    // returned null.
                    Logger.Info("Parameters imported of file " + fileName);
                }
                catch (Exception ex)
                {
                    ex.LogException(this);

                    ex.ShowException();
                }
            }
            else
            {
                isCancelled = true;
            }

            // This is either the rows read from the sheet or the holder's existing list, after a
            // cancel or a caught exception.
            return newParams;
        }
        #endregion
    }
}
