/*
 * Exports and imports parameter definitions through macro-enabled .xlsm workbooks. Export calls
 * InstallDynamicTable on the chosen path first, then runs the shared writer with isMacroEnabled
 * true. Import asks for an .xlsm file and passes its path to the path-based
 * ImportPrametersFromExcel overload.
 */
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.Revit.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;


namespace Support
{
    internal partial class MacroExcelExporter : ParameterTransferBase
    {
        #region Constructor
        public MacroExcelExporter(Autodesk.Revit.DB.Document document, ICustomLogger logger) : base(document, logger)
        {

        }
        #endregion Constructor

        #region Export Methods
        public void ExportToExcel(List<ParameterInfo> parametersToExport, bool openExcel)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var filter = "Excel Macro-Enabled Workbook (.xlsm)|*.xlsm";
            string fullFileName = UiInteractions.GetFileNameToSave(filter, folder);
            // This runs on the chosen path before any parameter rows are written.
            InstallDynamicTable(fullFileName);
            ExportToExcel(this, parametersToExport, fullFileName, isMacroEnabled: true, openExcel);
        }
        #endregion

        #region Import methods

        public List<ParameterInfo> ImportPrametersFromExcel(ref bool isCancelled)
        {
            var filter = "Excel Files(.xlsm)|*.xlsm";

            var fileName = UiInteractions.GetFileNameToOpen(filter);

            if (System.String.IsNullOrEmpty(fileName))
            {
                isCancelled = true;

                // On cancel this returns null, while the family exporter returns the held list
                // instead.
                return null;
            }

            return ImportPrametersFromExcel(fileName);
        }

        #endregion Import methods
    }

}
