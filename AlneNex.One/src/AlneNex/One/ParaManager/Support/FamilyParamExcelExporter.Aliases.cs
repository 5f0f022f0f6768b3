/*
 * The rest of FamilyParamExcelExporter: the names the family parameter view calls its workbook and
 * shared parameter file steps by. Written from that view model.
 */
using System.Collections.Generic;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal partial class FamilyParamExcelExporter
    {
        /// <summary>Writes the parameters to a workbook the user picks.</summary>
        public void SaveExcelAsync(List<ParameterInfo> parameters, bool openExcel) => ExportToExcel(parameters, openExcel);

        /// <summary>The parameters of a workbook the user picks; the flag is set when the user cancels.</summary>
        public List<ParameterInfo> LoadExcel(ref bool isCancelled) => ImportFromExcel(ref isCancelled);

        /// <summary>True when reading the workbook already failed and was reported, so no further message is due.</summary>
        public bool CreateExcelAsync() => HideWarning;

        /// <summary>The rows came from a workbook the user chose, so their ids may be taken over.</summary>
        public bool UserChooseExcelFile() => true;

        public void SaveSharedParameter(List<ParameterInfo> parameters) => ExportToShareFile(parameters);

        public List<ParameterInfo> LoadSharedParameters(ref bool isCancelled) => ImportFromSharedFile(ref isCancelled);
    }
}
