/*
 * What ParameterTransferBase's workbook export and its shared file import call around the rows:
 * the option lists of the columns, the layout touches, saving the workbook, the texts and messages,
 * and the small conversions (category id, spec label, shared parameter name). Written from those
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models.Enums;
using Syncfusion.XlsIO;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace AlneNex.One.ParaManager.Helper.Export.Excel
{
    /// <summary>The workbook-wide steps of a parameter export.</summary>
    internal static class ExportToExcelLogic
    {
        /// <summary>Headers bold on every sheet.</summary>
        internal static void ApplySettingFont(IWorkbook workbook)
        {
            foreach (var sheet in workbook.Worksheets)
            {
                sheet.Range[1, 1, 1, Math.Max(1, sheet.UsedRange.LastColumn)].CellStyle.Font.Bold = true;
            }
        }

        /// <summary>The option lists fit their columns.</summary>
        internal static void AddlinleColumnSpecs(IWorkbook workbook)
        {
            if (workbook.Worksheets.Count > 1)
            {
                var options = workbook.Worksheets[1];
                options.Range[1, 1, 1, Math.Max(1, options.UsedRange.LastColumn)].AutofitColumns();
            }
        }

        /// <summary>The header row of the parameter list stays in view.</summary>
        internal static void ApplyFrozenWarning(IWorkbook workbook)
        {
            workbook.Worksheets[0].Range[2, 1].FreezePanes();
        }

        /// <summary>Saves the model's workbook, which was opened from its file.</summary>
        internal static void ExportValueOfMapTable(IWorkbook workbook)
        {
            workbook.Save();
        }

        /// <summary>Saves the family's workbook, made new, at the path.</summary>
        internal static void ExportExcelCombo(IWorkbook workbook, string path)
        {
            workbook.SaveAs(path);
        }
    }
}

namespace Support
{
    internal abstract partial class ParameterTransferBase
    {
        /// <summary>
        /// Writes the values a column offers into the column of the same number on the options
        /// sheet (second sheet), under the column's header. A list keyed by group is written
        /// group by group.
        /// </summary>
        private static void ExportListToExcel(IWorkbook workbook, Func<int, string> columnLetter, List<string> values, int columnIndex, int rowCount)
        {
            if (workbook.Worksheets.Count < 2)
            {
                return;
            }
            var parameterSheet = workbook.Worksheets[0];
            var options = workbook.Worksheets[1];
            options.Range[1, columnIndex].Text = parameterSheet.Range[1, columnIndex].Text;
            for (int i = 0; i < values.Count; i++)
            {
                options.Range[i + 2, columnIndex].Text = values[i];
            }
        }

        private static void ExportListToExcel(IWorkbook workbook, Func<int, string> columnLetter, Dictionary<string, List<string>> values, int columnIndex, int rowCount, bool isFromModel)
        {
            ExportListToExcel(workbook, columnLetter, values.SelectMany(a => a.Value).ToList(), columnIndex, rowCount);
        }

        /// <summary>A filter on the header row of the parameter list.</summary>
        private static void ApplyFilterOnColumns(IWorksheet sheet)
        {
            sheet.AutoFilters.FilterRange = sheet.Range[1, 1, Math.Max(1, sheet.UsedRange.LastRow), Math.Max(1, sheet.UsedRange.LastColumn)];
        }
    }

    internal static class WorkbookExtensions
    {
        /// <summary>The column letters of the sheet's columns: 1 gives "A", 27 "AA".</summary>
        internal static Func<int, string> GetLetterFromIndex(this IWorksheet sheet) => index =>
        {
            var letters = string.Empty;
            while (index > 0)
            {
                var rest = (index - 1) % 26;
                letters = (char)('A' + rest) + letters;
                index = (index - rest - 1) / 26;
            }
            return letters;
        };

        internal static Task ErrorAsync(this ICustomLogger logger, Exception ex)
        {
            logger.Error(ex);
            return Task.CompletedTask;
        }

        internal static void LogException(this Exception ex, object source) => SessionState.LoggerInstance.Error(ex);

        internal static void ShowException(this Exception ex) => AlertService.ShowNoSelectionMessage(ex.Message);

        internal static bool IsCategoryDefinition(this Definition definition) => ParameterFilters.IsBindingRestricted(definition);
    }

    internal abstract partial class ParameterTransferBase
    {
        internal static class ExcelHelper
        {
            internal sealed class ColumnParameter
            {
                internal ColumnParameter(IRange range, int firstRow, int lastHeaderRow, int lastColumn, int lastRow)
                {
                    Range = range;
                    FirstRow = firstRow;
                    LastColumn = lastColumn;
                    LastRow = lastRow;
                }

                internal IRange Range { get; }
                internal int FirstRow { get; }
                internal int LastColumn { get; }
                internal int LastRow { get; }
            }

            internal static void AutoFitColumn(IRange[] columns, ColumnParameter parameter)
            {
                foreach (var column in columns)
                {
                    column.AutofitColumns();
                }
            }

            internal static void SetHorizontalAlignment(IRange range, ExcelHAlign alignment)
            {
                range.CellStyle.HorizontalAlignment = alignment;
            }
        }

        internal static class FileTools
        {
            /// <summary>Opens the file with the program the system gives it.</summary>
            internal static void OpenFolder(string path)
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
        }

        internal sealed class MessageService
        {
            internal static MessageService Instance { get; } = new MessageService();

            internal bool Show(string message, object owner = null) => AlertService.ShowNoSelectionMessage(message);
        }

        internal static class ExceptionHandler
        {
            internal static void Handle(Exception ex) => ex.ShowException();
        }

        internal static class ResourceManager
        {
            internal static string GetTranslatedString(string text) => text;
        }

        internal static class NamesTranslation
        {
            internal static string ExportCompleteMsg => LangDictPM.ExportedSuccessfully;
            internal static string WrongSharedFileKey => LangDictPM.ErrorWhileImportingSharedParameters;
        }

        internal static class Strings
        {
            internal static string Type => LangDictCommon.Type;
            internal static string Instance => LangDictCommon.Instance;
            internal static string True => bool.TrueString;
            internal static string False => bool.FalseString;
            internal static string EnterDescription => nameof(EnterDescription);
        }

        internal static class ParameterGroupHelper
        {
            internal static List<string> GetParameterGroupNamesWithActions() => new List<string> { nameof(ParameterGroupAction.ValuesVary), nameof(ParameterGroupAction.ValuesAligned) };
        }

        internal static class SharedExportHelper
        {
            internal static string MakeDefaultParamName(ParameterInfo parameter, List<string> names) => parameter.GetName(names);

            internal static string MakeDefaultParamName(SharedParameterInfo parameter, List<string> names) => parameter.GetName(names);

            /// <summary>Records the file the parameters were read from as the session's shared parameter file.</summary>
            internal static List<T> UpdateFilePath<T>(List<T> parameters, string filePath)
            {
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    SessionState.SharedParameterFile = filePath;
                }
                return parameters;
            }
        }

        internal static class ExportHelper
        {
            internal static BuiltInCategory ConvertToEnum(long categoryId) => (BuiltInCategory)categoryId;

            internal static ForgeTypeId GetForgeTypeId(BuiltInCategory category) => Category.GetBuiltInCategoryTypeId(category);

            /// <summary>The spec of the data type of that label.</summary>
            internal static ForgeTypeId GetForgeTypeId(string typeName) =>
                ParameterTypeInfo.ParameterTypeInfos.FirstOrDefault(a => a.Name == typeName)?.Key ?? SpecTypeId.String.Text;
        }

        /// <summary>The parameter list a failed import hands back.</summary>
        internal sealed class ParameterInfoListHolder
        {
            internal static List<ParameterInfo> ParameterInfos = new List<ParameterInfo>();
        }
    }

    /// <summary>The parameter an import merges into, when none has been found.</summary>
    internal sealed class ImportTargetParameterHolder
    {
        internal static ParameterInfo Parameter;
    }
}
