/*
 * The rest of CreateParameterEventHandler: the shared instance and its external event, the report
 * rows, the report window, and the steps its Execute calls on a family document (check, create,
 * modify, reorder, set values) and on a project (the definition written to the temporary shared
 * parameter file). Written from Execute and the other callers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.UI.Windows;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal partial class CreateParameterEventHandler
    {
        /// <summary>The one handler that the parameter windows hand their changes to; its external event is made with it.</summary>
        internal static CreateParameterEventHandler Instance
        {
            get
            {
                if (HandlerInstance == null)
                {
                    HandlerInstance = new CreateParameterEventHandler();
                    HandlerEvent = ExternalEvent.Create(HandlerInstance);
                }
                return HandlerInstance;
            }
        }

        private static void AddReport(List<ReportInfo> reports, ParameterInfo parameter, string message) => ReportInfo.AddReport(reports, parameter, message);

        private static void AddReport(List<ReportInfo> reports, ParameterInfo parameter, Exception exception) => ReportInfo.AddReport(reports, parameter, exception.Message);

        private static void AddNoCategoryReport(List<ReportInfo> reports, ParameterInfo parameter) => ReportInfo.AddReport(reports, parameter, LangDictPM.PleaseSelectOneOrMoreCategory);

        /// <summary>The modal report window, owned by Revit's main window.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowReport(List<ReportInfo> reports)
        {
            UIReport uiReport = new UIReport(reports, false);
            new System.Windows.Interop.WindowInteropHelper(uiReport).Owner = Autodesk.Windows.ComponentManager.ApplicationWindow;
            _ = uiReport.ShowDialog();
        }

        /// <summary>Empty when the parameter can be added to the family; else the name of the nested family that holds another parameter of that name.</summary>
        private string CheckCreateNewInChangedFamily(Document document, ParameterInfo parameter) => CheckParameterTarget(document, parameter);

        /// <summary>
        /// Empty when the parameter can be added to the family document; else the name of a family
        /// loaded in it that already has a shared parameter of the same name but another GUID, which
        /// Revit would refuse.
        /// </summary>
        internal static string CheckParameterTarget(Document document, ParameterInfo parameter)
        {
            if (!parameter.IsSharedParameter || parameter.GUID == Guid.Empty)
            {
                return string.Empty;
            }
            foreach (Family family in new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>())
            {
                if (!family.IsEditable)
                {
                    continue;
                }
                var familyDocument = document.EditFamily(family);
                var clash = familyDocument?.FamilyManager?.GetParameters()
                    .Any(p => p.Definition.Name == parameter.Name && p.IsShared && p.GUID != parameter.GUID) == true;
                familyDocument?.Close(false);
                if (clash)
                {
                    return family.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds the parameter to the family: a shared one from its definition in the shared parameter
        /// file (found by GUID), a family type one with its category, any other with its data type.
        /// </summary>
        internal static FamilyParameter CreateFamilyParameter(Document document, ParameterInfo parameter)
        {
            var familyManager = document.FamilyManager;
            if (parameter.IsSharedParameter)
            {
                var definition = document.Application.OpenSharedParameterFile()?.Groups.Cast<DefinitionGroup>()
                    .SelectMany(g => g.Definitions.Cast<ExternalDefinition>())
                    .FirstOrDefault(d => d.GUID == parameter.GUID);
                if (definition != null)
                {
                    return familyManager.AddParameter(definition, parameter.GroupTypeId, parameter.Instance);
                }
            }
            if (parameter.SelectedDataType?.IsParamType == true && parameter.SelectedCategory != null)
            {
                return familyManager.AddParameter(parameter.Name, parameter.GroupTypeId, Category.GetCategory(document, parameter.SelectedCategory.BuiltInCategory), parameter.Instance);
            }
            return familyManager.AddParameter(parameter.Name, parameter.GroupTypeId, parameter.DataTypeId, parameter.Instance);
        }

        /// <summary>Applies the row's name, kind and group to the family parameter (a built-in one keeps its name and group).</summary>
        private void ModifyFamilyParameter(Document document, FamilyParameter parameter, ParameterInfo parameterInfo, bool isBuiltIn)
        {
            var familyManager = document.FamilyManager;
            if (!isBuiltIn && parameter.Definition.Name != parameterInfo.Name && !parameter.IsShared)
            {
                familyManager.RenameParameter(parameter, parameterInfo.Name);
            }
            if (parameter.IsInstance != parameterInfo.Instance)
            {
                if (parameterInfo.Instance)
                {
                    familyManager.MakeInstance(parameter);
                }
                else
                {
                    familyManager.MakeType(parameter);
                }
            }
            if (!isBuiltIn && parameterInfo.GroupTypeId != null && parameter.Definition.GetGroupTypeId() != parameterInfo.GroupTypeId)
            {
                parameter.Definition.SetGroupTypeId(parameterInfo.GroupTypeId);
            }
            if (parameterInfo.IsFormula && parameter.Formula != parameterInfo.Formula)
            {
                familyManager.SetFormula(parameter, parameterInfo.Formula);
            }
        }

        /// <summary>Puts the parameter back at the position it had before it was modified.</summary>
        private void ReorderFamilyParameters(Document document, ParameterInfo parameterInfo, int index)
        {
            if (index < 0)
            {
                return;
            }
            var parameters = document.FamilyManager.GetParameters().ToList();
            var parameter = parameters.FirstOrDefault(p => p.Id.Value == parameterInfo.KeyOfDefinition);
            if (parameter == null || parameters.IndexOf(parameter) == index)
            {
                return;
            }
            using (var transaction = new Transaction(document, "ReorderParameters"))
            {
                transaction.Start();
                parameters.Remove(parameter);
                parameters.Insert(Math.Min(index, parameters.Count), parameter);
                document.FamilyManager.ReorderParameters(parameters);
                transaction.Commit();
            }
        }

        /// <summary>Sets each new parameter's value in every type of the family, reporting each type as it goes.</summary>
        private void SetValueForDynamicParameters(Document document, List<ReportInfo> reports, int totalCount, ref int lastCount, Dictionary<FamilyParameter, ParameterInfo> parameters)
        {
            var familyManager = document.FamilyManager;
            foreach (FamilyType familyType in familyManager.Types)
            {
                familyManager.CurrentType = familyType;
                foreach (var item in parameters)
                {
                    ProgressReported?.Invoke(totalCount == 0 ? 100 : Math.Min(100, 100 * lastCount / totalCount), UpdateStates.UpdateType, item.Value.Instance, item.Value.Name, familyType.Name);
                    try
                    {
                        SetFamilyValue(familyManager, item.Key, item.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        AddReport(reports, item.Value, ex);
                    }
                }
                lastCount++;
            }
        }

        /// <summary>Gives each new parameter its formula (formulas hold in every type).</summary>
        private void SetValueForStaticParameters(Document document, List<ReportInfo> reports, int totalCount, int lastCount, Dictionary<FamilyParameter, ParameterInfo> parameters)
        {
            foreach (var item in parameters)
            {
                ProgressReported?.Invoke(totalCount == 0 ? 100 : Math.Min(100, 100 * lastCount / totalCount), UpdateStates.UpdateType, item.Value.Instance, item.Value.Name);
                try
                {
                    document.FamilyManager.SetFormula(item.Key, item.Value.Formula);
                }
                catch (Exception ex)
                {
                    AddReport(reports, item.Value, ex);
                }
            }
        }

        private static void SetFamilyValue(FamilyManager familyManager, FamilyParameter parameter, string value)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Integer:
                    familyManager.Set(parameter, ParseInteger(value));
                    break;
                case StorageType.Double:
                    familyManager.SetValueString(parameter, value);
                    break;
                case StorageType.ElementId:
                    familyManager.Set(parameter, new ElementId(long.Parse(value, CultureInfo.InvariantCulture)));
                    break;
                default:
                    familyManager.Set(parameter, value);
                    break;
            }
        }

        /// <summary>Yes/No cells read "Yes"/"No" (or true/false); other integer cells a number.</summary>
        private static int ParseInteger(string value)
        {
            if (string.Equals(value, LangDictCommon.Yes, StringComparison.OrdinalIgnoreCase) || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                return 1;
            }
            if (string.Equals(value, LangDictCommon.No, StringComparison.OrdinalIgnoreCase) || string.Equals(value, bool.FalseString, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The row's definition in the (temporary) shared parameter file's group, written there when it is not yet.</summary>
        private static ExternalDefinition CreateExternalDefinition(DefinitionGroup group, ParameterInfo parameter)
        {
            if (group.Definitions.get_Item(parameter.Name) is ExternalDefinition existing)
            {
                return existing;
            }
            var options = new ExternalDefinitionCreationOptions(parameter.Name, parameter.DataTypeId)
            {
                Visible = parameter.IsVisible,
                UserModifiable = parameter.IsUserModifiable,
                HideWhenNoValue = parameter.IsHideWhenNoValue,
                Description = parameter.Description ?? string.Empty
            };
            if (parameter.GUID != Guid.Empty)
            {
                options.GUID = parameter.GUID;
            }
            return (ExternalDefinition)group.Definitions.Create(options);
        }
    }
}
