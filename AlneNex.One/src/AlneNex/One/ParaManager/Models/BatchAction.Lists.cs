/*
 * The action lists of the parameter grids' combo boxes: the batch actions on the selected rows
 * (delete, duplicate) and the import/export actions (workbook, shared parameter file). Each list
 * starts with a placeholder that names it and runs nothing. Written from the grids that fill their
 * combo boxes with them.
 */
using System.Collections.Generic;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class BatchAction
    {
        private static BatchAction Placeholder(string name) => new BatchAction { Name = name, IsPlaceholder = true };

        private static BatchAction Of(string name, BatchActionEnum action) => new BatchAction { Name = name, BatchActionEnum = action };

        /// <summary>Delete and duplicate, for the selected rows.</summary>
        public static List<BatchAction> GetCreateBatchActions() => new List<BatchAction>
        {
            Placeholder(LangDictPM.BatchActions),
            Of(LangDictPM.DeleteParameters, BatchActionEnum.Delete),
            Of(LangDictPM.DuplicateParameters, BatchActionEnum.Duplicate)
        };

        /// <summary>The same actions, as the family view's first combo box offers them.</summary>
        public static List<BatchAction> GetPrimaryBatchActions() => GetCreateBatchActions();

        /// <summary>Workbook and shared parameter file export and import.</summary>
        public static List<BatchAction> GetBatchActions() => new List<BatchAction>
        {
            Placeholder(LangDictPM.ImportExport),
            Of(LangDictPM.ExportToExcel, BatchActionEnum.Export_Excel),
            Of(LangDictPM.ImportFromExcel, BatchActionEnum.Import_Excel),
            Of(LangDictPM.ExportSharedParameters, BatchActionEnum.Export_SharedParameter),
            Of(LangDictPM.ImportSharedParameters, BatchActionEnum.Import_SharedParameter)
        };

        /// <summary>The family parameters view's second combo box: the batch actions on its rows.</summary>
        public static List<BatchAction> GetSourceActions() => GetCreateBatchActions();
    }
}
