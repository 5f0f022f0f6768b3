/*
 * The rest of ParameterTransferBase: the lists its workbook's drop-downs offer, the column mapping
 * (header text to ParameterInfo property) that the two exporters write and read rows by, the
 * workbook set-up and reading, the shared parameter file the user picks, and the steps the family
 * and shared parameter views call. Written from ParameterTransferBase, the two exporters and their
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using Syncfusion.XlsIO;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal abstract partial class ParameterTransferBase
    {
        private const string ParameterListSheet = "Parameter List";
        private const string OptionsSheet = "Options";
        private const string InstructionsSheet = "Instructions";

        protected List<DisciplineInfo> Disciplines => DisciplineInfo.DisciplinesInfo;

        protected List<ParameterTypeInfo> ParameterTypes => ParameterTypeInfo.ParameterTypeInfos;

        protected List<GroupInfo> Groups => GroupInfo.GroupsInfo;

        protected List<CategoryInfo> Categories => CategoryInfo.Create();

        /// <summary>The columns every parameter sheet has, in order: header text and the ParameterInfo property it shows.</summary>
        protected virtual IEnumerable<KeyValuePair<string, string>> Columns()
        {
            yield return Column(LangDictPM.ParameterName, nameof(ParameterInfo.ParameterModifiedName));
            yield return Column(LangDictPM.Discipline, nameof(ParameterInfo.SelectedDiscipline));
            yield return Column(LangDictPM.TypeofParameter, nameof(ParameterInfo.SelectedDataType));
            yield return Column(LangDictPM.GroupUnder, nameof(ParameterInfo.SelectedGroup));
            yield return Column(LangDictPM.InstanceType, nameof(ParameterInfo.SelectedMap));
            yield return Column(LangDictPM.UserModifiable, nameof(ParameterInfo.IsUserModifiable));
            yield return Column(LangDictPM.Visibility, nameof(ParameterInfo.IsVisible));
            yield return Column(LangDictPM.HideWhenNoValue, nameof(ParameterInfo.IsHideWhenNoValue));
            yield return Column(LangDictPM.Description, nameof(ParameterInfo.Description));
            yield return Column("GUID", nameof(ParameterInfo.Guid));
        }

        /// <summary>A column: its header is the text given, or the property's name when the language holds no text for it.</summary>
        protected static KeyValuePair<string, string> Column(string header, string property) =>
            new KeyValuePair<string, string>(string.IsNullOrWhiteSpace(header) ? property : header, property);

        /// <summary>Fills columnMapping from Columns, once.</summary>
        protected void PopulateParameterInfos()
        {
            if (columnMapping.Count > 0)
            {
                return;
            }
            foreach (var column in Columns())
            {
                columnMapping[column.Key] = column.Value;
            }
        }

        /// <summary>Writes the headers in the first row, bold.</summary>
        protected static void AddHeaders(IWorksheet worksheet, List<string> headers)
        {
            for (int i = 0; i < headers.Count; i++)
            {
                worksheet.Range[1, i + 1].Text = headers[i];
                worksheet.Range[1, i + 1].CellStyle.Font.Bold = true;
            }
        }

        /// <summary>Keeps the first row in view.</summary>
        protected static void MakeFrozenRow(IWorksheet worksheet)
        {
            worksheet.Range[2, 1].FreezePanes();
        }

        /// <summary>The routine both exporters share: the exporter writes its rows into the workbook at the path.</summary>
        protected static void ExportToExcel(ParameterTransferBase exporter, List<ParameterInfo> parameters, string path, bool isMacroEnabled, bool openExcel)
        {
            exporter.ExportToExcel(parameters, path, isMacroEnabled, openExcel);
        }

        /// <summary>
        /// Writes the workbook a model export fills in at the path: the parameter list, options and
        /// instructions sheets. (The exporter opens it again to write the rows.)
        /// </summary>
        protected static void InstallDynamicTable(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Create(new[] { ParameterListSheet, OptionsSheet, InstructionsSheet });
                workbook.SaveAs(path);
            }
        }

        /// <summary>Writes the header row and one row per parameter, each column the text of its property.</summary>
        protected void WriteRows(IWorksheet sheet, List<ParameterInfo> parameters)
        {
            PopulateParameterInfos();
            AddHeaders(sheet, columnMapping.Keys.ToList());
            var properties = columnMapping.Values.ToList();
            for (int r = 0; r < parameters.Count; r++)
            {
                for (int c = 0; c < properties.Count; c++)
                {
                    sheet.Range[r + 2, c + 1].Text = CellText(parameters[r], properties[c]);
                }
            }
        }

        /// <summary>
        /// One new row per filled sheet row: each column whose header the mapping knows is read
        /// into its property (choices are matched by name).
        /// </summary>
        protected List<ParameterInfo> ReadRows(IWorksheet sheet)
        {
            PopulateParameterInfos();
            var used = sheet.UsedRange;
            var columns = new Dictionary<int, string>();
            for (int c = 1; c <= used.LastColumn; c++)
            {
                var header = sheet.Range[1, c].Text?.Trim();
                if (!string.IsNullOrEmpty(header) && columnMapping.TryGetValue(header, out var property))
                {
                    columns[c] = property;
                }
            }
            var parameters = new List<ParameterInfo>();
            for (int r = 2; r <= used.LastRow; r++)
            {
                if (sheet.IsRowEmpty(r))
                {
                    continue;
                }
                var parameter = new ParameterInfo();
                foreach (var column in columns)
                {
                    SetCellText(parameter, column.Value, sheet.Range[r, column.Key].Text ?? string.Empty);
                }
                parameter.ParameterName = parameter.ParameterModifiedName;
                parameter.UpdateStates = UpdateStates.ToCreate;
                parameters.Add(parameter);
            }
            return parameters;
        }

        /// <summary>The parameters read from the workbook at the path (its first sheet); empty when it cannot be read.</summary>
        public List<ParameterInfo> ImportPrametersFromExcel(string fileName)
        {
            try
            {
                using (var engine = new ExcelEngine())
                {
                    var workbook = engine.Excel.Workbooks.Open(fileName);
                    var sheet = workbook.Worksheets[0];
                    sheet.UsedRangeIncludesFormatting = false;
                    return ReadParameterSheet(sheet);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
                ex.ShowException();
                return new List<ParameterInfo>();
            }
        }

        private static string CellText(ParameterInfo parameter, string property)
        {
            var value = typeof(ParameterInfo).GetProperty(property)?.GetValue(parameter);
            switch (value)
            {
                case null:
                    return string.Empty;
                case bool flag:
                    return flag ? bool.TrueString : bool.FalseString;
                case AlneNex.One.ParaManager.Core.Base.CmbBase entry:
                    return entry.Name;
                case AlneNex.One.ParaManager.Core.Base.PredefinedElementBase entry:
                    return entry.Name;
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static void SetCellText(ParameterInfo parameter, string property, string text)
        {
            text = text.Trim();
            switch (property)
            {
                case nameof(ParameterInfo.SelectedDiscipline):
                    parameter.SelectedDiscipline = parameter.Disciplines.FirstOrDefault(a => a.Name == text) ?? parameter.SelectedDiscipline;
                    break;
                case nameof(ParameterInfo.SelectedDataType):
                    var dataType = ParameterTypeInfo.ParameterTypeInfos.FirstOrDefault(a => a.Name == text);
                    if (dataType != null)
                    {
                        parameter.SelectedDiscipline = parameter.Disciplines.FirstOrDefault(a => a.Value == dataType.Disciplines) ?? parameter.SelectedDiscipline;
                        parameter.SelectedDataType = parameter.DataTypes.FirstOrDefault(a => a.Equals(dataType)) ?? dataType;
                    }
                    break;
                case nameof(ParameterInfo.SelectedGroup):
                    parameter.SelectedGroup = parameter.Groups.FirstOrDefault(a => a.Name == text) ?? parameter.SelectedGroup;
                    break;
                case nameof(ParameterInfo.SelectedMap):
                    parameter.SelectedMap = parameter.Maps.FirstOrDefault(a => a.Name == text || a.Value == text) ?? parameter.SelectedMap;
                    break;
                case nameof(ParameterInfo.SelectedBinding):
                    var binding = parameter.Bindings.FirstOrDefault(a => a.Name == text);
                    if (binding != null)
                    {
                        parameter.SelectedBinding = binding;
                    }
                    break;
                case nameof(ParameterInfo.AssignedCategories):
                    var names = text.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList();
                    parameter.CheckForCategoriesChanges(parameter.Categories.Where(a => names.Contains(a.Value)).ToList());
                    break;
                case nameof(ParameterInfo.ParameterGroupAction):
                    if (Enum.TryParse(text, out ParameterGroupAction action))
                    {
                        parameter.ParameterGroupAction = action;
                    }
                    break;
                default:
                    var info = typeof(ParameterInfo).GetProperty(property);
                    if (info == null || !info.CanWrite)
                    {
                        break;
                    }
                    if (info.PropertyType == typeof(bool))
                    {
                        info.SetValue(parameter, bool.TryParse(text, out var flag) ? flag : string.Equals(text, LangDictCommon.Yes, StringComparison.OrdinalIgnoreCase));
                    }
                    else if (info.PropertyType == typeof(string))
                    {
                        info.SetValue(parameter, text);
                    }
                    break;
            }
        }

        /// <summary>
        /// The groups of the session's shared parameter file, as Revit exports to and imports from
        /// it; when the session names none, the user picks one (one to write to when exporting, an
        /// existing one when importing), which becomes the session's. Null, with a blank path, when
        /// the user cancels.
        /// </summary>
        protected DefinitionGroups GetDefinitionGroup(out string filePath, bool isExport)
        {
            const string filter = "Shared Parameter File (*.txt)|*.txt";
            filePath = ActiveDocument.Application.SharedParametersFilename;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                filePath = isExport ? UiInteractions.GetFileNameToSave(filter, folder) : UiInteractions.GetFileNameToOpen(filter);
            }
            return OpenDefinitionGroups(filePath, isExport);
        }

        /// <summary>The groups of the shared parameter file at the path, which becomes the session's shared parameter file (written when exporting to a new file).</summary>
        protected DefinitionGroups OpenDefinitionGroups(string filePath, bool isExport)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }
            if (isExport && !File.Exists(filePath))
            {
                File.WriteAllText(filePath, string.Empty);
            }
            var application = ActiveDocument.Application;
            application.SharedParametersFilename = filePath;
            return application.OpenSharedParameterFile()?.Groups;
        }

        /// <summary>The category the data type (a family type id) names, as the one category a family type parameter carries.</summary>
        protected List<CategoryInfo> GetCategories(ForgeTypeId dataType)
        {
            var builtInCategory = Category.GetBuiltInCategory(dataType);
            var category = Categories.FirstOrDefault(a => a.BuiltInCategory == builtInCategory);
            var categories = CategoryInfo.CopyCategories(Categories);
            categories.Where(a => a.BuiltInCategory == builtInCategory).ToList().ForEach(a => a.IsChecked = true);
            return category == null ? new List<CategoryInfo>() : categories;
        }
    }
}
