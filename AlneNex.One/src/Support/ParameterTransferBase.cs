/*
 * Moves parameter definitions between the model side and two external forms: a spreadsheet and a
 * shared parameter file. ExportToExcel has the derived class write the rows through
 * WriteParameterSheet. It then attaches drop-down lists to columns that it finds by property name
 * through columnMapping and GetColumnIndex, so that mapping must be filled before the lists are
 * added. The two ExportToShareFile overloads and the two import methods all start from
 * GetDefinitionGroup, treat a blank file path as a cancel, and walk the file's definition groups
 * one by one. Imports mark every item they read as existing, and on any failure they return a held
 * list instead of a partial result.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.Helper.Export.Excel;
using AlneNex.One.ParaManager.Core.Models.Enums;
using ExcelExportLogic = AlneNex.One.ParaManager.Helper.Export.Excel.ExportToExcelLogic;

namespace Support
{
    internal abstract partial class ParameterTransferBase
    {
        /// <summary>
        /// Values are property names, and their position in the Values enumeration decides the
        /// column number that GetColumnIndex reports for each one; the keys are not read here.
        /// </summary>
        readonly public Dictionary<string, string> columnMapping = new();
        /// <summary>
        /// Only stores the document and the logger; columnMapping starts empty.
        /// </summary>
        public ParameterTransferBase(Document document, ICustomLogger logger)
        {
            this.ActiveDocument = document;
            this.Logger = logger;
        }
        public Document ActiveDocument { get; set; }
        /// <summary>
        /// Set to true when ExportToExcel catches an exception; nothing here resets it to false.
        /// </summary>
        public bool HideWarning { get; set; }
        protected ICustomLogger Logger { get; set; }
        /// <summary>
        /// Called by ExportToExcel after rows marked for deletion are removed; the drop-down lists
        /// added afterwards span as many rows as that filtered list holds.
        /// </summary>
        protected abstract void WriteParameterSheet(IWorksheet sheet, List<ParameterInfo> parameters);
        protected abstract List<ParameterInfo> ReadParameterSheet(IWorksheet sheet);
        /// <summary>
        /// Turns a property name into a 1-based column number: its zero-based position among
        /// columnMapping's values, plus one. Example: with the values Name, SelectedDiscipline,
        /// SelectedDataType, "SelectedDataType" sits at position 2 and gives column 3. A name that
        /// is not among the values throws instead of returning 0, so every name that ExportToExcel
        /// asks for must be present.
        /// </summary>
        public int GetColumnIndex(string propertyName)
        {
            var index = columnMapping.Values.ToList().IndexOf(propertyName);
            if (index == -1)
                throw new Exception($"Property name '{propertyName}' not found in column mapping.");

            return index + 1;
        }
        /// <summary>
        /// A blank or whitespace path makes the method return without doing anything and without
        /// showing a message. Any exception inside is logged, sets HideWarning and is passed to
        /// ExceptionHandler, so callers never see it thrown.
        /// </summary>
        public virtual void ExportToExcel(List<ParameterInfo> parametersToExport, string excelPath, bool isFromModel, bool openExcel)
        {
            if (!string.IsNullOrWhiteSpace(excelPath))
            {
                try
                {
                    // The engine is disposed at the end of this block, before the folder is opened
                    // or the completion message is shown.
                    using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;

                        application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                        IWorkbook workbook;
                        // From the model, the file at excelPath is opened and its first sheet is
                        // renamed. Otherwise a new workbook is created with three sheets in the
                        // order the indexes below rely on: index 0 is the list and index 2 is the
                        // instructions sheet.
                        if (isFromModel)
                        {
                            workbook = application.Workbooks.Open(excelPath);
                            workbook.Worksheets[0].Name = "Parameter List";
                        }
                        else
                        {
                            var sheetsNames = new List<string> { "Parameter List", "Options", "Instructions" };
                            workbook = application.Workbooks.Create(sheetsNames.ToArray());
                        }


                        IStyle defaultStyle = workbook.Styles.Add("NewStyle");



                        ExcelExportLogic.ApplySettingFont(workbook);
                        ExcelExportLogic.AddlinleColumnSpecs(workbook);

                        var listSheet = workbook.Worksheets[2];
                        MakeFrozenRow(listSheet);
                        listSheet.AutofitRow(100);

                        var sheet = workbook.Worksheets[0];

                        // Rows in the ToDelete state are left out, and filtered.Count, not the
                        // input count, sets how far each drop-down list reaches.
                        var filtered = parametersToExport.Where(x => x.UpdateState != UpdateStates.ToDelete).ToList();

                        WriteParameterSheet(sheet, filtered);

                        // Each call passes the list of choices and the 1-based column of one
                        // property. Data types are grouped by category name into a dictionary, and
                        // groups marked as default are left out of the choices.
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), Disciplines.Select(a => a.Name).ToList(), GetColumnIndex("SelectedDiscipline"), filtered.Count);
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), ParameterTypes.GroupBy(a => a.CategoryName).ToDictionary(a => a.Key, a => a.Select(a => a.Name).ToList()), GetColumnIndex("SelectedDataType"), filtered.Count, isFromModel);
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), Groups.Where(a => !a.MarkDefault).Select(x => x.Name).ToList(), GetColumnIndex("SelectedGroup"), filtered.Count);
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), new List<string>() { Strings.Type, Strings.Instance }, GetColumnIndex("SelectedMap"), filtered.Count);


                        // The category and group action lists are added only for model exports; in
                        // a new workbook those columns get no choices.
                        if (isFromModel)
                        {
                            ExportListToExcel(workbook, sheet.GetLetterFromIndex(), Categories.Select(x => x.Name).ToList(), GetColumnIndex("AssignedCategories"), filtered.Count);

                        }
                        // A single true/false list serves all three flag columns.
                        var tfList = new List<string>() { Strings.True, Strings.False, };
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), tfList, GetColumnIndex("IsUserModifiable"), filtered.Count);
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), tfList, GetColumnIndex("IsVisible"), filtered.Count);
                        ExportListToExcel(workbook, sheet.GetLetterFromIndex(), tfList, GetColumnIndex("IsHideWhenNoValue"), filtered.Count);

                        if (isFromModel)
                        {
                            ExportListToExcel(workbook, sheet.GetLetterFromIndex(), ParameterGroupHelper.GetParameterGroupNamesWithActions(), GetColumnIndex("ParameterGroupAction"), filtered.Count);
                        }


                        ApplyFilterOnColumns(sheet);



                        // Rows 1 to rowCount bound the autofit: only the header when row 2 is
                        // empty, otherwise the header and the first data row. Example: with no
                        // parameters written, rowCount stays 1.
                        int rowCount = 1;
                        if (!sheet.IsRowEmpty(2))
                            rowCount++;
                        ExcelHelper.AutoFitColumn(sheet.Columns, new ExcelHelper.ColumnParameter(sheet.UsedRange, 1, rowCount, sheet.Range.LastColumn, sheet.Range.LastRow));

                        ExcelHelper.SetHorizontalAlignment(sheet.Range, ExcelHAlign.HAlignLeft);
                        sheet.AutofitRow(100);

                        ExcelExportLogic.ApplyFrozenWarning(workbook);

                        // The first sheet is made active so that the file opens on the parameter
                        // list.
                        workbook.SetActiveSheet(0);

                        // Model exports write the map table values; new workbooks go through the
                        // combo logic, which also receives excelPath.
                        if (isFromModel)
                        {
                            ExportToExcelLogic.ExportValueOfMapTable(workbook);
                        }
                        else
                        {
                            ExportToExcelLogic.ExportExcelCombo(workbook, excelPath);
                        }

                    }

                    // Reached only when no exception was thrown; openExcel chooses between opening
                    // through FileTools.OpenFolder and showing a completion message.
                    if (openExcel)
                    {
                        FileTools.OpenFolder(excelPath);

                    }
                    else
                    {
                        var k = MessageService.Instance.Show(ResourceManager.GetTranslatedString(NamesTranslation.ExportCompleteMsg));
                    }
                }
                catch (Exception ex)
                {
                    // The logging task is discarded without being awaited, so handling goes on
                    // before logging finishes.
                    _ = Logger.ErrorAsync(ex);
                    HideWarning = true;
                    ExceptionHandler.Handle(ex);
                }
            }

        }
        /// <summary>
        /// Creates one external definition per parameter in the shared parameter file, creating the
        /// parameter's definition group when it is absent. A blank file path from
        /// GetDefinitionGroup ends the method with no message. This method has no catch, so
        /// exceptions thrown while building or creating a definition propagate to the caller.
        /// </summary>
        public void ExportToShareFile(List<ParameterInfo> parameters)
        {
            var m_groups = GetDefinitionGroup(out string filePath, true);

            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            for (int paramCount = 0; paramCount < parameters.Count; paramCount++)
            {
                var groupName = parameters[paramCount].ParameterGroup.GetName();
                // get_Item returns null for a group name that is not yet in the file, and the
                // group is then created so the definition has a place to go.
                var currentGroup = m_groups.get_Item(groupName);

                if (currentGroup == null)
                {
                    currentGroup = m_groups.Create(groupName);
                }

                var paramName = parameters[paramCount].Name;

                var groupTypeList = currentGroup.Definitions.Cast<Definition>().Select(x => x.Name);

                var defGroupTypeList = groupTypeList.ToList();

                // A name already used in this group is replaced by one from MakeDefaultParamName,
                // which receives all of the group's current names so it can pick one that differs.
                if (defGroupTypeList.Any(x => x == paramName))
                {
                    paramName = SharedExportHelper.MakeDefaultParamName(parameters[paramCount], defGroupTypeList);
                }

                // Only the first assigned category is examined. With no category, or when the data
                // type is not a category type, the options are built from the parameter type name.
                var catGories = parameters[paramCount].Categories.FirstOrDefault();

                ExternalDefinitionCreationOptions options;
                if (catGories != null)
                {
                    if (parameters[paramCount].ParameterType.IsCategory)
                    {
                        // The category Id is turned into a built-in category enum and then into a
                        // ForgeTypeId, so the definition's data type becomes that category.
                        var categoryEnum = ExportHelper.ConvertToEnum(parameters[paramCount].Categories.FirstOrDefault().Id);

                        var forgeCategory = ExportHelper.GetForgeTypeId(categoryEnum);

                        options = new ExternalDefinitionCreationOptions(paramName, forgeCategory);
                    }
                    else
                    {
                        options = new ExternalDefinitionCreationOptions(paramName, ExportHelper.GetForgeTypeId(parameters[paramCount].ParameterType.Name));
                    }
                }
                else
                {
                    options = new ExternalDefinitionCreationOptions(paramName, ExportHelper.GetForgeTypeId(parameters[paramCount].ParameterType.Name));
                }



                options.Visible = parameters[paramCount].IsVisibleBoolean;
                options.UserModifiable = parameters[paramCount].UserModifiableBoolean;

                options.HideWhenNoValue = parameters[paramCount].IsHideWhenNoValueBoolean;


                // A blank Guid leaves the GUID at the options' default. A non-blank one must
                // parse, because new Guid throws FormatException on malformed text.
                if (!string.IsNullOrWhiteSpace(parameters[paramCount].Guid))
                {
                    options.GUID = new Guid(parameters[paramCount].Guid);
                }

                // The placeholder EnterDescription text is not written, so a description field the
                // user never edited stays empty in the file.
                if (!string.IsNullOrWhiteSpace(parameters[paramCount].Description))
                {
                    if (parameters[paramCount].Description != Strings.EnterDescription)
                    {
                        options.Description = parameters[paramCount].Description;
                    }
                }


                //Create the definition.
                var definitions = currentGroup.Definitions;
                var resultPara = definitions.Create(options);
            }
            var k = MessageService.Instance.Show(ResourceManager.GetTranslatedString(NamesTranslation.ExportCompleteMsg));

        }

        /// <summary>
        /// Runs the same creation loop for SharedParameterInfo items and reports through a message
        /// box owned by window. Returns false only when no file path was chosen, and true after
        /// every item has been created.
        /// </summary>
        public bool ExportToShareFile(List<SharedParameterInfo> parameters, Window window)
        {

            var m_groups = GetDefinitionGroup(out string filePath, true);

            if (string.IsNullOrWhiteSpace(filePath))
            {
                return false;
            }

            for (int paramCount = 0; paramCount < parameters.Count; paramCount++)
            {
                var groupName = parameters[paramCount].DefinitionGroup.GetName();
                // The ?? operator falls back to creating the group when get_Item returns null.
                var currentGroup = m_groups.get_Item(groupName) ?? m_groups.Create(groupName);

                var paramName = parameters[paramCount].Name;

                var groupTypeList = currentGroup.Definitions.Cast<Definition>().Select(x => x.Name);

                var defGroupTypeList = groupTypeList.ToList();

                if (defGroupTypeList.Any(x => x == paramName))
                {
                    paramName = SharedExportHelper.MakeDefaultParamName(parameters[paramCount], defGroupTypeList);
                }

                var catGories = parameters[paramCount].Category;

                ExternalDefinitionCreationOptions options;
                // A category data type is used only when Category is set and CategorySelectedName
                // is not blank; if either check fails, the type name is used instead.
                if (catGories != null)
                {
                    if (!string.IsNullOrWhiteSpace(parameters[paramCount].CategorySelectedName))
                    {
                        var category = parameters[paramCount].Category;

                        var categoryEnum = ExportHelper.ConvertToEnum(category.Id);

                        var forgeCategory = ExportHelper.GetForgeTypeId(categoryEnum);

                        options = new ExternalDefinitionCreationOptions(paramName, forgeCategory);
                    }
                    else
                    {
                        options = new ExternalDefinitionCreationOptions(paramName, ExportHelper.GetForgeTypeId(parameters[paramCount].Type.Name));
                    }
                }
                else
                {
                    options = new ExternalDefinitionCreationOptions(paramName, ExportHelper.GetForgeTypeId(parameters[paramCount].Type.Name));
                }


                // Guid parsing throws FormatException on malformed text, and this method has no
                // catch.
                if (!string.IsNullOrWhiteSpace(parameters[paramCount].Guid))
                {
                    options.GUID = new Guid(parameters[paramCount].Guid);
                }



                options.Visible = parameters[paramCount].IsVisible;
                options.UserModifiable = parameters[paramCount].IsUserModifiable;
                options.HideWhenNoValue = parameters[paramCount].IsHideWhenNoValue;

                if (!string.IsNullOrWhiteSpace(parameters[paramCount].Description))
                {
                    if (parameters[paramCount].Description != Strings.EnterDescription)
                    {
                        options.Description = parameters[paramCount].Description;
                    }
                }

                //Create the definition.
                var definitions = currentGroup.Definitions;
                var resultPara = definitions.Create(options);
            }
            // Passing window as the owner keeps the message box above that window.
            var k = MessageBox.Show(window, ResourceManager.GetTranslatedString(NamesTranslation.ExportCompleteMsg));

            return true;
        }

        /// <summary>
        /// Reads every non-family definition from the shared parameter file into ParameterInfo
        /// items, grouped by file group. Definitions for which GroupValidator.IsGroupNull holds are
        /// skipped. isCancelled is set to true when no file path comes back and is never set to
        /// false here.
        /// </summary>
        public List<ParameterInfo> ImportFromSharedFile(ref bool isCancelled)
        {
            var m_groups = GetDefinitionGroup(out string filePath, false);
            var parameters = new List<ParameterInfo>();
            if (string.IsNullOrWhiteSpace(filePath))
            {
                isCancelled = true;
                return parameters;
            }
            // Collects one ParameterGroup per file group, so the pass after the loop can give each
            // parameter the full list.
            var groups = new List<ParameterGroup>();
            try
            {
                foreach (DefinitionGroup def in m_groups)
                {
                    var group = new ParameterGroup();
                    group.Name = def.Name;
                    group.SelectedGroupAction = UpdateStates.Existing;
                    group.UpdateState = UpdateStates.Existing;
                    groups.Add(group);
                    Autodesk.Revit.DB.Definitions currentGroupDefinitions = def.Definitions;
                    foreach (Definition currentGroupDefinition in currentGroupDefinitions)
                    {
                        if (currentGroupDefinition is ExternalDefinition)
                        {
                            // The cast throws InvalidCastException for a definition that is not an
                            // ExternalDefinition; the catch below then replaces the whole result.
                            Autodesk.Revit.DB.ExternalDefinition currentDefinition = (Autodesk.Revit.DB.ExternalDefinition)currentGroupDefinition;
                            var parameter = ParameterInfo.CreateFromExtDef(currentDefinition);
                            if (parameter.SelectedGroup != null)
                            {
                                parameter.AssignGroupFromDataType();
                                parameter.IsExisting = true;
                                parameter.SetParameterGroup(group);
                                parameter.Guid = currentDefinition.GUID.ToString();
                                parameter.ParametersStorages = parameter.Bindings
                                    .FirstOrDefault(a => a.StorageType == ParametersStorgeEnum.SharedParameter);
                                parameter.IsSelected = true;
                                parameter.IsVisible = currentDefinition.Visible;
                                parameter.Description = currentDefinition.Description;
                                parameter.UsermodifiableBoolean = currentDefinition.UserModifiable;
                                parameter.IsHideWhenNoValue = currentDefinition.HideWhenNoValue;
                                // For matching definitions, the categories come from the data
                                // type, and ParameterType becomes the first category-type entry,
                                // or null when ParameterTypes has none.
                                if (currentGroupDefinition.IsCategoryDefinition())
                                {
                                    var dataType = currentDefinition.GetDataType();
                                    parameter.Categories = GetCategories(dataType);
                                    parameter.ParameterType = parameter.ParameterTypes.FirstOrDefault(a => a.IsCategory);
                                }

                                parameters.Add(parameter);
                            }
                        }
                    }
                }
                // This second pass runs after all groups are read, so each parameter sees every
                // group, not only the ones read before it.
                foreach (var parameter in parameters)
                {
                    parameter.SetParameterGroup(groups);
                }
            }
            catch (Exception ex)
            {
                // On failure the partial list is dropped and
                // ParameterInfoListHolder.ParameterInfos is returned instead, after a wrong-file
                // message is shown.
                parameters = ParameterInfoListHolder.ParameterInfos;
                var k = MessageService.Instance.Show(ResourceManager.GetTranslatedString(NamesTranslation.WrongSharedFileKey));
            }
            // The file path is applied to whichever list is returned, including the fallback list.
            parameters = SharedExportHelper.UpdateFilePath(parameters, filePath);
            return parameters;
        }

        /// <summary>
        /// Reads the shared parameter file into SharedParameterInfo items and ties each one to a
        /// group held in GroupManager.Groups. isCancelled is set only when the path is blank.
        /// </summary>
        public List<SharedParameterInfo> ImportFromSharedParameterFile(Window window, ref bool isCancelled)
        {
            var m_groups = GetDefinitionGroup(out string filePath, false);
            var parameters = new List<SharedParameterInfo>();

            if (string.IsNullOrWhiteSpace(filePath))
            {
                isCancelled = true;
                return parameters;
            }
            try
            {
                // GroupManager.Groups must be non-null before the name lookups below, so it is
                // filled from GroupTools when it is null.
                if (GroupManager.Groups is null)
                {
                    GroupManager.UpdateGroups(GroupTools.GetAllGroupParameter());
                }

                foreach (DefinitionGroup def in m_groups)
                {
                    // This group object only supplies the group name for the checks below; it is
                    // not stored in any list.
                    var group = new ParameterGroup()
                    {
                        Name = def.Name,
                        UpdateState = UpdateStates.Existing,
                        SelectedGroupAction = UpdateStates.Existing,
                        TranslatedName = filePath
                    };

                    Autodesk.Revit.DB.Definitions currentGroupDefinitions = def.Definitions;
                    foreach (Definition currentGroupDefinition in currentGroupDefinitions)
                    {
                        if (currentGroupDefinition is ExternalDefinition)
                        {
                            Autodesk.Revit.DB.ExternalDefinition currentDefinition = (Autodesk.Revit.DB.ExternalDefinition)currentGroupDefinition;

                            SharedParameterInfo convertdParameter;

                            convertdParameter = new SharedParameterInfo()
                            {
                                Type = UnitTypeIdTransform.GetParameterTypeInfo(currentDefinition.GetDataType()),
                                IsVisible = currentDefinition.Visible,
                                Description = currentDefinition.Description,
                                IsUserModifiable = currentDefinition.UserModifiable,
                                IsHideWhenNoValue = currentDefinition.HideWhenNoValue,
                                Name = currentDefinition.Name,
                                Guid = currentDefinition.GUID.ToString(),
                                IsExisting = true,
                            };

                            // Type was first set from UnitTypeIdTransform and is replaced here by
                            // the ParameterTypes entry whose Id equals the data type, which is
                            // null when no entry matches.
                            var dataType = currentDefinition.GetDataType();
                            convertdParameter.Type = convertdParameter.ParameterTypes.FirstOrDefault(a => a.Id == dataType);

                            // For matching definitions, Category and Categories come from the data
                            // type, and Type becomes the first category-type entry.
                            if (currentGroupDefinition.IsCategoryDefinition())
                            {
                                convertdParameter.Category = CategoryInfoHelper.GetCategoryInfo(UnitTypeIdTransform.GetCategory(dataType));
                                convertdParameter.Categories = GetCategories(dataType);
                                convertdParameter.Type = convertdParameter.ParameterTypes.FirstOrDefault(a => a.IsCategory);
                            }

                            // A group name not yet in GroupManager.Groups gets a new
                            // DefinitionGroupInfo, which is passed to AddSharedGroup. A name that
                            // is already there reuses the first held entry with that name.
                            if (GroupManager.Groups.All(x => x.Name != group.Name))
                            {
                                convertdParameter.DefinitionGroup = new DefinitionGroupInfo() { Name = group.GetName() };
                                GroupHelper.AddSharedGroup(GroupManager.Groups, convertdParameter.DefinitionGroup);
                            }
                            else
                            {
                                convertdParameter.DefinitionGroup = GroupManager.Groups.FirstOrDefault(x => x.Name == group.Name);
                            }
                            convertdParameter.UpdateState = UpdateStates.Existing;
                            convertdParameter.SetBind();

                            parameters.Add(convertdParameter);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // On failure the partial list is replaced by
                // SharedParameterListHolder.SharedParameters, and the wrong-file message is owned
                // by window.
                parameters = SharedParameterListHolder.SharedParameters;

                var k = MessageService.Instance.Show(ResourceManager.GetTranslatedString(NamesTranslation.WrongSharedFileKey), window);
            }
            // The file path is applied to the returned list, including the fallback list.
            parameters = SharedExportHelper.UpdateFilePath(parameters, filePath);
            return parameters;
        }
    }
}
