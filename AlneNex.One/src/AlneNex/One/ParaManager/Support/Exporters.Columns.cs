/*
 * The rest of the two workbook exporters: the rows each writes and reads (through the base's column
 * mapping) and the columns each adds to the common ones: the model's storage, categories and group
 * action; the family's storage, value and formula. Written from ParameterTransferBase's callers.
 */
using System.Collections.Generic;
using AlneNex.One.LanguageDictionary;
using Syncfusion.XlsIO;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal partial class MacroExcelExporter
    {
        protected override IEnumerable<KeyValuePair<string, string>> Columns()
        {
            foreach (var column in base.Columns())
            {
                yield return column;
            }
            yield return Column(LangDictCommon.SharedParameter, nameof(ParameterInfo.SelectedBinding));
            yield return Column(LangDictCommon.Categories, nameof(ParameterInfo.AssignedCategories));
            yield return Column(LangDictPM.Groups, nameof(ParameterInfo.ParameterGroupAction));
        }

        protected override void WriteParameterSheet(IWorksheet sheet, List<ParameterInfo> parameters) => WriteRows(sheet, parameters);

        protected override List<ParameterInfo> ReadParameterSheet(IWorksheet sheet) => ReadRows(sheet);
    }

    internal partial class FamilyParamExcelExporter
    {
        protected override IEnumerable<KeyValuePair<string, string>> Columns()
        {
            foreach (var column in base.Columns())
            {
                yield return column;
            }
            yield return Column(LangDictPM.FamilyShared, nameof(ParameterInfo.SelectedBinding));
            yield return Column(LangDictPM.Value, nameof(ParameterInfo.Value));
            if (HasFormulaColumn)
            {
                yield return Column(LangDictPM.Formula, nameof(ParameterInfo.Formula));
            }
        }

        protected override void WriteParameterSheet(IWorksheet sheet, List<ParameterInfo> parameters) => WriteRows(sheet, parameters);

        protected override List<ParameterInfo> ReadParameterSheet(IWorksheet sheet) => ReadRows(sheet);
    }
}
