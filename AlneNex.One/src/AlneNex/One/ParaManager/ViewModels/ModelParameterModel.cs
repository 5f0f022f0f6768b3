/*
 * Manages the parameter list behind the model parameter window: filtering, duplicating, deleting,
 * exporting, importing, and setting the group action of selected rows. Each export and import
 * shows a dialog owned by this model's window and acts only when the dialog result is true. Both
 * imports end in ImportParameters. It matches each incoming entry to the current collection by
 * Guid, property id or name, merges values into matches, and appends unmatched entries after the
 * loop. ConfirmModifiedParameters returns false only when the user declines the warning about
 * modified entries that have unassigned categories.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using AlneNex.One.Commons.Enums;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.Commons.Extensions;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.ParaManager.ParaManager.ViewModels.SharedParameterEditorViewModel;
using AlneNex.One.ParaManager.ParaManager.ViewModels;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.ParaManager.ViewModels;

/// <summary>
/// Window model for the model parameter list. The shared list, storage filters and selected rows
/// are all read through the Support helpers with this instance as the key.
/// </summary>
public class ModelParameterModel : ParameterBaseModel
{ 
    #region Constructor

    /// <summary>
    /// Passes true to the base constructor. It then attaches the given window and registers this
    /// instance. Later calls to WindowFinder.GetWindow(this) use that window as the owner of every
    /// dialog.
    /// </summary>
    public ModelParameterModel(System.Windows.Window window) : base(true)
    {
        OwnerWindow = window;

        Bindings = ParametersStorge.CreateFilters(true);
    }
    
    #endregion
    
    #region Properties

    /// <summary>
    /// Raises a change notification on every set, even when the value is the same as before.
    /// </summary>
    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            _selectedTabIndex = value;
            this.OnPropertyChanged(() => SelectedTabIndex, nameof(SelectedTabIndex));
        }
    }
    private int _selectedTabIndex;
    
    #endregion
    
    #region Methods

    /// <summary>
    /// Returns the entry built by the factory for this model. It adds nothing to the list here.
    /// </summary>
    public ParameterInfo AddParameter()
    {
        return base.AddParameter(true);
    }

    /// <summary>
    /// Row filter with three checks that must all pass, in order. With hideExisting on, only
    /// entries that are New or have element id 0 stay. A non-empty search text must appear in the
    /// name or the Guid text. The storage type must be enabled in the storage filters. For example,
    /// a project-storage entry named "Width" searched with "idt" passes only if storage filter slot
    /// 2 is true.
    /// </summary>
    public virtual bool FilterParameters(ParameterInfo parameterInfo, string searchText, bool hideExisting)
    {
        var isSuccess = true;
        
        if (hideExisting)
        {
            // Keeps entries that are not yet in the model: those with update state New, or element
            // id 0.
            isSuccess = parameterInfo.UpdateState == UpdateStates.New || parameterInfo.Id == 0;
        }

        if (isSuccess)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                isSuccess = (parameterInfo.Name?.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0) || (parameterInfo.Guid?.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        if (isSuccess)
        {
            // Slot 1 of the storage filters enables shared-parameter storage and slot 2 enables
            // project-parameter storage. An entry with any other storage type fails whatever the
            // flags are.
            isSuccess = (Bindings[1].IsChecked && parameterInfo.SelectedBinding.Storge == ParametersStorgeEnum.SharedParameter) ||
                        (Bindings[2].IsChecked && parameterInfo.SelectedBinding.Storge == ParametersStorgeEnum.ProjectParameter);
        }

        return isSuccess;
    }
    
    public override void DuplicateParameters(List<ParameterInfo> parameters)
    {
        DuplicateParameters(Parameters, parameters, true);
    }

    public override void DeleteParameters(List<ParameterInfo> parameters)
    {
        DeleteParameters(Parameters, parameters);
    }
    
    /// <summary>
    /// Exports only entries whose storage is not shared-parameter storage. Before the dialog, each
    /// entry's check is set from whether it is assignable. Afterwards every one of these entries is
    /// checked again, whether the dialog was confirmed or cancelled.
    /// </summary>
    public override void ExportToExcel()
    {
        var modifiedParameters = Parameters.Where(p => !(p.SelectedBinding?.Storge == ParametersStorgeEnum.SharedParameter)).ToList();
        modifiedParameters.ForEach(p => p.IsCheckedForExport = p.EnableState);

        var exportWindow = new ExportToExcel(modifiedParameters, false, false);
        exportWindow.Owner = OwnerWindow;
        var dialogResult = exportWindow.ShowDialog();
        if ((dialogResult == true))
        {
            // Skips the export when the user unchecked every entry in the dialog.
            if (modifiedParameters.Where(p => p.IsCheckedForExport).ToList().Count > 0)
            {
                var settings = new Support.MacroExcelExporter(Support.SessionState.Doc, Support.SessionState.LoggerInstance);
                settings.ExportToExcel(exportWindow.OrderedParameters.Where(p => p.IsCheckedForExport).ToList(), exportWindow.OpenFile);
            }
        }
        // Restores the check state to true so the main list is unaffected by the dialog's
        // pre-selection.
        modifiedParameters.ForEach(p => p.IsCheckedForExport = true);
    }
        
    /// <summary>
    /// Uses the same check, dialog and restore pattern as the spreadsheet export, but over the
    /// whole list with no storage filter. Only the checked entries from the group window are
    /// written.
    /// </summary>
    public override void ExportToSharedParameterFile()
    {
        var modifiedParameters = Parameters.ToList();
        modifiedParameters.ForEach(p => p.IsCheckedForExport = p.EnableState);
        
        var groupParameters = new GroupParameters(modifiedParameters, false);
        groupParameters.Owner = OwnerWindow;
        var dialogResult = groupParameters.ShowDialog();
        if ((dialogResult == true))
        {
            if (modifiedParameters.Where(p => p.IsCheckedForExport).ToList().Count > 0)
            {
                var settings = new Support.MacroExcelExporter(Support.SessionState.Doc, Support.SessionState.LoggerInstance);
                settings.ExportToShareFile(groupParameters.OrderedParameters.Where(p => p.IsCheckedForExport).ToList());
            }
        }
        // Re-reads the full list and checks every entry, including any that were not part of the
        // exported copy.
        Parameters.ToList().ForEach(p => p.IsCheckedForExport = true);
    }

    /// <summary>
    /// Reads entries from a spreadsheet, then validates them. A cancelled read or a null result
    /// ends quietly. An empty result shows the empty-file message unless the importer reports it
    /// was handled. Names that are not unique stop the import. Only a confirmed dialog merges the
    /// dialog's entries into the list by name or property id.
    /// </summary>
    protected override void ImportFromExcel()
    {
        var settings = new Support.MacroExcelExporter(Support.SessionState.Doc, Support.SessionState.LoggerInstance);
        var isCancelled = false;
        var parameterInfos = settings.ImportPrametersFromExcel(ref isCancelled);
        if (!isCancelled && parameterInfos != null)
        {
            if (!parameterInfos.Any())
            {
                if (settings.HideWarning)
                {
                    return;
                }
                else
                {
                    Support.AlertService.ShowNoSelectionMessage(AlneNex.One.LanguageDictionary.LangDictPM.InValidExcelFileToImport);
                    return;
                }
            }
                
            // Compares the entry count with the number of distinct names. For example, names A, B,
            // A give 3 against 2, so the import stops before any dialog is shown.
            if (parameterInfos.Count != parameterInfos.Select(p => p.Name).Distinct().Count())
            {
                Support.AlertService.ShowNoSelectionMessage(Support.SingletonHolder0963.GetDuplicateNamesMessage());
                return;
            }
                        
            var exportWindow = new ExportToExcel(parameterInfos, false, true);
            exportWindow.Owner = OwnerWindow;
            var dialogResult = exportWindow.ShowDialog();
            if ((dialogResult == true))
            { 
                ImportParameters(Parameters, exportWindow.OrderedParameters);
            }
        }
    }
    
    /// <summary>
    /// Reads a shared-parameter file and lets the user choose entries in the group window. It
    /// merges them with isSharedParameters true, so matching is done by Guid instead of by name.
    /// </summary>
    public override void ImportFromSharedParameterFile()
    {
        var isCancelled = false;
        var parameterInfos = new Support.MacroExcelExporter(Support.SessionState.Doc, Support.SessionState.LoggerInstance).ImportFromSharedFile(ref isCancelled);
        if (!isCancelled && parameterInfos != null)
        {
            var groupParameterWindow = new GroupParameters(parameterInfos, true);
            groupParameterWindow.Owner = OwnerWindow;
            var dialogResult = groupParameterWindow.ShowDialog();
            if ((dialogResult == true))
            { 
                ImportParameters(Parameters, groupParameterWindow.OrderedParameters, true);
            }
        }
    }

    /// <summary>
    /// Merges only the checked importing entries into the given collection. A matched entry is
    /// updated in place unless it is read-only. An unmatched importing entry is itself queued and
    /// appended after the loop, so later entries in the same batch are matched only against entries
    /// that existed before the import.
    /// </summary>
    private void ImportParameters(ObservableCollection<ParameterInfo> parameters, List<ParameterInfo> importingParameters, bool isSharedParameters = false)
    {
        if (importingParameters == null)
        {
            return;
        }

        importingParameters = importingParameters.Where(p => p.IsCheckedForExport).ToList();
        
        var parametersToBeAdded = new List<ParameterInfo>();
        foreach (var importParameter in importingParameters)
        {
            ParameterInfo targetParameter = Support.ImportTargetParameterHolder.Parameter;
            if (isSharedParameters) // If isSharedParameters is true then find es parameter by Guid
            {
                // Existing entries whose Guid text does not parse are skipped by TryParse. A match
                // is marked as matched before any values are copied.
                targetParameter = parameters.FirstOrDefault(p => Guid.TryParse(p.Guid, out var g) && g == Guid.Parse(importParameter.Guid));
                if (targetParameter != null)
                {
                    targetParameter.IsNewParameter = true;
                }
            }
            else // Otherwise targetParameter is found by matching PropertyID of importParameter (if available) and then its name
            {
                // The property id is tried first only when the importing entry has one. Name
                // comparison is the fallback when no entry matched.
                if (!string.IsNullOrEmpty(importParameter.UniqueId))
                {
                    targetParameter = parameters.FirstOrDefault(p => string.Equals(p.UniqueId, importParameter.UniqueId, StringComparison.OrdinalIgnoreCase));
                }

                if (targetParameter == null)
                {
                    targetParameter = parameters.FirstOrDefault(p => string.Equals(p.Name, importParameter.Name, StringComparison.OrdinalIgnoreCase));
                }
            }
                    
            // Refers to the existing entry when a match was found, otherwise to the importing
            // entry itself. The shared-category step below and the final add use this reference.
            ParameterInfo targetParameterterInfo;
            var found = false;
            if (targetParameter != null)
            {
                targetParameterterInfo = targetParameter;
                found = true;
            }
            else
            {
                targetParameterterInfo = importParameter;
            }

            var importingCategoryInfos = importParameter.Categories.Where(c =>
            {
                var isChecked = c.IsChecked;
                return isChecked.HasValue && (isChecked == true);
            }).ToList();
            // if parameter exists in the list of parameters in a project and 
            // parameter type and groupType is not predefined 
            // use parameterNames that corresponds the current language then reset ParameterType  
            if (found && !targetParameter.IsReadOnly)
            {
                if (!targetParameter.IsNewParameter)
                {
                    targetParameter.Name = importParameter.Name; 
                    targetParameter.ParameterType = targetParameter.ParameterTypes.FirstOrDefault(p => p.GroupId == importParameter.ParameterType.GroupId);
                    
                    if (targetParameter.SelectedBinding == null)
                    {
                        // Takes the discipline name from the catalog type equal to the importing
                        // type. The target is then given the matching discipline and the exact
                        // type, so the type is picked from the discipline's list.
                        var defaultParamType = ParameterTypeInfo.ParameterTypeInfos.FirstOrDefault(p => p.Equals(importParameter.ParameterType))?.DisciplineName;
                        targetParameter.SelectedDiscipline = targetParameter.Disciplines.FirstOrDefault(d => d.Name == defaultParamType);

                        targetParameter.ParameterType = targetParameter.ParameterTypes.FirstOrDefault(p => p.Equals(importParameter.ParameterType));
                    }
                        
                    var importingGroupInfo = targetParameter.Groups.FirstOrDefault(p => p.Equals(importParameter.GroupInfo));
                    if (importingGroupInfo != null)
                    {
                        var currentGroupInfo = targetParameter.SelectedGroup;
                        // A missing current group compares as null, so a target with no group
                        // always receives the importing group when one is found.
                        if ((currentGroupInfo == null ? null : currentGroupInfo.Name) != importingGroupInfo?.Name)
                        {
                            targetParameter.SelectedGroup = importingGroupInfo;
                        }
                    }

                    // The mapping parameter is swapped only when the group-type category names
                    // differ. It is chosen from the target's own mapping list by IsEqual.
                    if (targetParameter.SelectedMap?.Name != importParameter.SelectedMap?.Name) // GroupType
                    {
                        targetParameter.SelectedMap = targetParameter.Maps.FirstOrDefault(m => m.IsEqual(importParameter.MappingParameter));
                    }
                    
                    if (targetParameter.IsInstance != importParameter.IsInstance) // IsInstance
                    { 
                        targetParameter.Instance = importParameter.IsInstance;
                    }
                    
                    if (targetParameter.IsUserModifiable != importParameter.IsUserModifiable) // UserModifiable
                    {
                        targetParameter.IsUserModifiable = importParameter.IsUserModifiable;
                    }
                    
                    if (targetParameter.AssignedCategories != importParameter.AssignedCategories) // ApplicableCategories 
                    {
                        targetParameter.AssignedCategories = importParameter.AssignedCategories;
                    }

                    if (targetParameter.Description != importParameter.Description) // Description
                    {
                        targetParameter.Description = importParameter.Description;
                    }

                    targetParameter.CheckForCategoriesChanges(importingCategoryInfos);
                }
            }

            // Applies to matched and new entries alike. A shared-storage entry without a shared
            // category gets the category equal to the first checked importing category. If there
            // is none, it gets the first category of the categories view model.
            if ((targetParameterterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.SharedParameter)) // if parameterStorage is Shared Parameter
            {
                if (targetParameterterInfo.SelectedCategory == null)
                {
                    var categoriesViewModel = FamilyTypeCategoriesViewModel.Instance;
                    var shareParamCategory = categoriesViewModel.Categories.FirstOrDefault(p => p.Equals(importingCategoryInfos.FirstOrDefault()));
                    if (shareParamCategory == null)
                    {
                        shareParamCategory = categoriesViewModel.Categories.FirstOrDefault();
                    }

                    targetParameterterInfo.SelectedCategory = shareParamCategory;
                }
            }
                                
            // Runs for every matched, writable entry, including new ones skipped above. It applies
            // the group, mapping parameter and categories.
            if (found)
            {
                if (!targetParameter.IsReadOnly)
                {
                    var modelGroupInfo = targetParameter.Groups.FirstOrDefault(p => p.Equals(importParameter.GroupInfo));
                    if (modelGroupInfo != null)
                    {
                        var currentGroupInfo = targetParameter.SelectedGroup;
                        if ((currentGroupInfo == null ? null : currentGroupInfo.Name) != modelGroupInfo?.Name)
                        {
                            targetParameter.SelectedGroup = modelGroupInfo;
                        }
                    }

                    if (targetParameter.SelectedMap?.Name != importParameter.SelectedMap?.Name) // GroupType
                    {
                        targetParameter.SelectedMap = targetParameter.Maps.FirstOrDefault(m => m.IsEqual(importParameter.MappingParameter));
                    }
                    
                    targetParameter.CheckForCategoriesChanges(importingCategoryInfos);
                }
            }

            // The group action is copied for every match, even a read-only one.
            if (found)
            {
                if (targetParameter.ParameterGroupAction != importParameter.ParameterGroupAction) // ParameterGroupAction
                { 
                    targetParameter.ParameterGroupAction = importParameter.ParameterGroupAction;
                }
            }
            if (!found)
            {
                parametersToBeAdded.Add(targetParameterterInfo);
            }                    
        }
                
        // Appends the queued new entries only after all matching is done.
        if (parametersToBeAdded.Count > 0)
        {
            foreach (var parameterInfo in parametersToBeAdded)
            {
                parameters.Add(parameterInfo);
            }
        }

        // Refreshes the list view after merging, including when nothing changed.
        UpdateStatus();
    }
    
    /// <summary>
    /// Sets the group action on every selected row from the combo box value. The value is PinOnly
    /// when the formatted selection matches the pin-only label, and None for anything else.
    /// </summary>
    [BindableMethod("ParameterGroupActionChanged")]
    public void ParameterGroupActionChanged(object sender)
    {
        // Does nothing when there is no selection or the selection count is below one.
        if (SelectedItems == null || SelectedItems.Count < 1)
        {
            return;
        }
        
        // The sender must be a ComboBox; any other sender leaves the rows unchanged.
        if ((sender as ComboBox) is not ComboBox cmb)
        {
            return;
        }
        
        var selectedParameters = SelectedItems;
        var groupAction = cmb.SelectedValue;
        
        foreach (var obj in selectedParameters)
        {
            var parameter = (obj as ParameterInfo);
            parameter.ParameterGroupAction = (groupAction?.ToString() == ParameterGroupAction.PinOnly.GetDescription()) ? ParameterGroupAction.PinOnly : ParameterGroupAction.None;    
        }
    }
    
    /// <summary>
    /// Looks for entries with update state Modified that still have unassigned categories. If any
    /// exist, it shows a Yes/No window 450 wide and returns false unless the result is true. With
    /// no such entries it returns true without asking.
    /// </summary>
    internal bool ConfirmModifiedParameters()
    {
        var parametersToBeDeleted = Parameters.Where(p => p.UpdateState == AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified && p.HasUnassignedCategories()).ToList();
        if (parametersToBeDeleted.Any())
        {
            var modifiedParametersErrorWindow = new ShowMessage(AlneNex.One.LanguageDictionary.LangDictPM.RemoveCategoryWarning, 450, MessageBoxButtons.YesNo);
            modifiedParametersErrorWindow.Title = Support.InstanceHolder423.GetTitle();
            modifiedParametersErrorWindow.Owner = OwnerWindow;
            var dialogResult = modifiedParametersErrorWindow.ShowDialog();
            if (!(dialogResult == true))
            {
                return false;
            }
        }

        return true;
    }
        
    #endregion
}
