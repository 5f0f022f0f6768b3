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
        Support.HollowPrism.AttachWindow(this, window);

        Support.SingletonHolder4192.Register(this, Support.AppState2.Create(true));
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
        var param = Support.ParameterFactory.Create(this, true);
        return param;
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
            isSuccess = Support.Singleton292.GetUpdateState(parameterInfo) == UpdateStates.New || Support.ElementIdReader.GetElementId(parameterInfo) == 0;
        }

        if (isSuccess)
        {
            if (!Support.Singleton107.IsEmpty(searchText))
            {
                isSuccess = Support.TextMatcher.Contains(Support.ParameterNameReader.GetName(parameterInfo), searchText) || Support.TextMatcher.Contains(Support.SharedInstance220.GetGuid(parameterInfo), searchText);
            }
        }

        if (isSuccess)
        {
            // Slot 1 of the storage filters enables shared-parameter storage and slot 2 enables
            // project-parameter storage. An entry with any other storage type fails whatever the
            // flags are.
            isSuccess = (Support.BoolResultConverter.ToBool(Support.Holder4102.GetAt(Support.StaticHolder142.GetStorageFilters(this), 1)) && Support.InstanceHolder323.GetStorageType(Support.SharedHolder353.GetStorageInfo(parameterInfo)) == ParametersStorgeEnum.SharedParameter) ||
                        (Support.BoolResultConverter.ToBool(Support.Holder4102.GetAt(Support.StaticHolder142.GetStorageFilters(this), 2)) && Support.InstanceHolder323.GetStorageType(Support.SharedHolder353.GetStorageInfo(parameterInfo)) == ParametersStorgeEnum.ProjectParameter);
        }

        return isSuccess;
    }
    
    public override void DuplicateParameters(List<ParameterInfo> parameters)
    {
        Support.ParameterDuplicator.Duplicate(this, Support.ParameterCollectionReader.GetParameters(this), parameters, true);
    }

    public override void DeleteParameters(List<ParameterInfo> parameters)
    {
        Support.Holder3022.Delete(this, Support.ParameterCollectionReader.GetParameters(this), parameters);
    }
    
    /// <summary>
    /// Exports only entries whose storage is not shared-parameter storage. Before the dialog, each
    /// entry's check is set from whether it is assignable. Afterwards every one of these entries is
    /// checked again, whether the dialog was confirmed or cancelled.
    /// </summary>
    public override void ExportToExcel()
    {
        var modifiedParameters = Support.ParameterCollectionReader.GetParameters(this).Where(p => !Support.InstanceHolder4024.IsSharedParameter(Support.ParameterStorageReader.GetDataStorage(p))).ToList();
        modifiedParameters.ForEach(p => Support.SharedInstanceHolder043.SetIsChecked(p, Support.AssignabilityChecker.IsAssignable(p)));

        var exportWindow = Support.ExportWindowFactory.Create(modifiedParameters, false, false);
        Support.WindowOwnerSetter.SetOwner(exportWindow, Support.WindowFinder.GetWindow(this));
        var dialogResult = Support.DialogRunner.ShowDialog(exportWindow);
        if (Support.Holder021.GetNullableValue(ref dialogResult))
        {
            // Skips the export when the user unchecked every entry in the dialog.
            if (Support.SharedHolder232.GetCount(modifiedParameters.Where(p => Support.ScheduleFloorOption.IsChecked(p)).ToList()) > 0)
            {
                var settings = new Support.MacroExcelExporter(Support.SingletonHolder2234.GetContext(), Support.InstanceHolder3884.GetLogger());
                Support.Holder3722.Export(settings, Support.ExportWindowReader.GetParameters(exportWindow).Where(p => Support.ScheduleFloorOption.IsChecked(p)).ToList(), Support.ExportOptionsReader.GetFilePath(exportWindow));
            }
        }
        // Restores the check state to true so the main list is unaffected by the dialog's
        // pre-selection.
        modifiedParameters.ForEach(p => Support.SharedInstanceHolder043.SetIsChecked(p, true));
    }
        
    /// <summary>
    /// Uses the same check, dialog and restore pattern as the spreadsheet export, but over the
    /// whole list with no storage filter. Only the checked entries from the group window are
    /// written.
    /// </summary>
    public override void ExportToSharedParameterFile()
    {
        var modifiedParameters = Support.ParameterCollectionReader.GetParameters(this).ToList();
        modifiedParameters.ForEach(p => Support.SharedInstanceHolder043.SetIsChecked(p, Support.AssignabilityChecker.IsAssignable(p)));
        
        var groupParameters = Support.StaticHolder3382.CreateGroupWindow(modifiedParameters, false);
        Support.WindowOwnerSetter.SetOwner(groupParameters, Support.WindowFinder.GetWindow(this));
        var dialogResult = Support.DialogRunner.ShowDialog(groupParameters);
        if (Support.Holder021.GetNullableValue(ref dialogResult))
        {
            if (Support.SharedHolder232.GetCount(modifiedParameters.Where(p => Support.ScheduleFloorOption.IsChecked(p)).ToList()) > 0)
            {
                var settings = new Support.MacroExcelExporter(Support.SingletonHolder2234.GetContext(), Support.InstanceHolder3884.GetLogger());
                Support.SharedParameterFileExporter.Export(settings, Support.InstanceHolder0613.GetParameters(groupParameters).Where(p => Support.ScheduleFloorOption.IsChecked(p)).ToList());
            }
        }
        // Re-reads the full list and checks every entry, including any that were not part of the
        // exported copy.
        Support.ParameterCollectionReader.GetParameters(this).ToList().ForEach(p => Support.SharedInstanceHolder043.SetIsChecked(p, true));
    }

    /// <summary>
    /// Reads entries from a spreadsheet, then validates them. A cancelled read or a null result
    /// ends quietly. An empty result shows the empty-file message unless the importer reports it
    /// was handled. Names that are not unique stop the import. Only a confirmed dialog merges the
    /// dialog's entries into the list by name or property id.
    /// </summary>
    protected override void ImportFromExcel()
    {
        var settings = new Support.MacroExcelExporter(Support.SingletonHolder2234.GetContext(), Support.InstanceHolder3884.GetLogger());
        var isCancelled = false;
        var parameterInfos = Support.InstanceHolder1832.Import(settings, ref isCancelled);
        if (!isCancelled && parameterInfos != null)
        {
            if (!parameterInfos.Any())
            {
                if (Support.InstanceHolder4122.IsHandled(settings))
                {
                    return;
                }
                else
                {
                    Support.AlertService.ShowNoSelectionMessage(Support.InstanceHolder3604.GetEmptyFileMessage());
                    return;
                }
            }
                
            // Compares the entry count with the number of distinct names. For example, names A, B,
            // A give 3 against 2, so the import stops before any dialog is shown.
            if (Support.SharedHolder232.GetCount(parameterInfos) != parameterInfos.Select(p => Support.InstanceHolder2456.GetName(p)).Distinct().Count())
            {
                Support.AlertService.ShowNoSelectionMessage(Support.SingletonHolder0963.GetDuplicateNamesMessage());
                return;
            }
                        
            var exportWindow = Support.ExportWindowFactory.Create(parameterInfos, false, true);
            Support.WindowOwnerSetter.SetOwner(exportWindow, Support.WindowFinder.GetWindow(this));
            var dialogResult = Support.DialogRunner.ShowDialog(exportWindow);
            if (Support.Holder021.GetNullableValue(ref dialogResult))
            { 
                ImportParameters(Support.ParameterCollectionReader.GetParameters(this), Support.ExportWindowReader.GetParameters(exportWindow));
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
        var parameterInfos = Support.Holder3084.Import(new Support.MacroExcelExporter(Support.SingletonHolder2234.GetContext(), Support.InstanceHolder3884.GetLogger()), ref isCancelled);
        if (!isCancelled && parameterInfos != null)
        {
            var groupParameterWindow = Support.StaticHolder3382.CreateGroupWindow(parameterInfos, true);
            Support.WindowOwnerSetter.SetOwner(groupParameterWindow, Support.WindowFinder.GetWindow(this));
            var dialogResult = Support.DialogRunner.ShowDialog(groupParameterWindow);
            if (Support.Holder021.GetNullableValue(ref dialogResult))
            { 
                ImportParameters(Support.ParameterCollectionReader.GetParameters(this), Support.InstanceHolder0613.GetParameters(groupParameterWindow), true);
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

        importingParameters = importingParameters.Where(p => Support.ScheduleFloorOption.IsChecked(p)).ToList();
        
        var parametersToBeAdded = Support.ParameterListFactory.Create();
        foreach (var importParameter in importingParameters)
        {
            ParameterInfo targetParameter = Support.ParameterInfoHolder2.Parameter;
            if (isSharedParameters) // If isSharedParameters is true then find es parameter by Guid
            {
                // Existing entries whose Guid text does not parse are skipped by TryParse. A match
                // is marked as matched before any values are copied.
                targetParameter = parameters.FirstOrDefault(p => Guid.TryParse(Support.SharedInstance220.GetGuid(p), out var g) && g == Guid.Parse(Support.SharedInstance220.GetGuid(importParameter)));
                if (targetParameter != null)
                {
                    Support.KeystoneCompass.MarkAsMatched(targetParameter, true);
                }
            }
            else // Otherwise targetParameter is found by matching PropertyID of importParameter (if available) and then its name
            {
                // The property id is tried first only when the importing entry has one. Name
                // comparison is the fallback when no entry matched.
                if (!Support.Singleton107.IsEmpty(Support.PropertyIdReader.GetPropertyId(importParameter)))
                {
                    targetParameter = parameters.FirstOrDefault(p => Support.TextComparer.AreEqual(Support.PropertyIdReader.GetPropertyId(p), Support.PropertyIdReader.GetPropertyId(importParameter)));
                }

                if (targetParameter == null)
                {
                    targetParameter = parameters.FirstOrDefault(p => Support.TextComparer.AreEqual(Support.ParameterNameReader.GetName(p), Support.ParameterNameReader.GetName(importParameter)));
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

            var importingCategoryInfos = Support.SharedHolder164.GetCategories(importParameter).Where(c =>
            {
                var isChecked = Support.SingletonHolder3473.GetCategorySelection(c);
                return Support.NullableBoolChecker.HasNoValue(ref isChecked) && Support.Holder021.GetNullableValue(ref isChecked);
            }).ToList();
            // if parameter exists in the list of parameters in a project and 
            // parameter type and groupType is not predefined 
            // use parameterNames that corresponds the current language then reset ParameterType  
            if (found && !Support.ReadOnlyChecker.IsReadOnly2(targetParameter))
            {
                if (!Support.ScheduleSensorOption.IsNewParameter(targetParameter))
                {
                    Support.ParameterNameWriter.SetName(targetParameter, Support.ParameterNameReader.GetName(importParameter)); 
                    Support.Holder224.SetParameterType(targetParameter, Support.MapleDial.GetParameterTypes(targetParameter).FirstOrDefault(p => p.GroupId == importParameter.ParameterType.GroupId));
                    
                    if (Support.ParameterStorageReader.GetDataStorage(targetParameter) == null)
                    {
                        // Takes the discipline name from the catalog type equal to the importing
                        // type. The target is then given the matching discipline and the exact
                        // type, so the type is picked from the discipline's list.
                        var defaultParamType = Support.DisciplineNameReader.GetDisciplineName(Support.ParameterTypeCatalog.GetAll().FirstOrDefault(p => p.Equals(importParameter.ParameterType)));
                        Support.DisciplineWriter.SetDiscipline(targetParameter, Support.SingletonHolder4124.GetDisciplines(targetParameter).FirstOrDefault(d => d.Name == defaultParamType));

                        Support.Holder224.SetParameterType(targetParameter, Support.MapleDial.GetParameterTypes(targetParameter).FirstOrDefault(p => p.Equals(importParameter.ParameterType)));
                    }
                        
                    var importingGroupInfo = Support.GroupListReader.GetGroups(targetParameter).FirstOrDefault(p => p.Equals(importParameter.GroupInfo));
                    if (importingGroupInfo != null)
                    {
                        var currentGroupInfo = Support.GroupReader.GetGroup(targetParameter);
                        // A missing current group compares as null, so a target with no group
                        // always receives the importing group when one is found.
                        if ((currentGroupInfo == null ? null : Support.GroupLabelProvider.GetGroupName(currentGroupInfo)) != Support.GroupLabelProvider.GetCategoryName(importingGroupInfo))
                        {
                            Support.SharedHolder274.SetGroup(targetParameter, importingGroupInfo);
                        }
                    }

                    // The mapping parameter is swapped only when the group-type category names
                    // differ. It is chosen from the target's own mapping list by IsEqual.
                    if (Support.GroupLabelProvider.GetCategoryName(Support.GroupTypeReader.GetGroupType(targetParameter)) != Support.GroupLabelProvider.GetCategoryName(Support.GroupTypeReader.GetGroupType(importParameter))) // GroupType
                    {
                        Support.SingletonHolder0624.SetMappingParameter(targetParameter, Support.MappingParameterReader.GetMappingParameters(targetParameter).FirstOrDefault(m => m.IsEqual(importParameter.MappingParameter)));
                    }
                    
                    if (Support.Singleton360.GetIsInstance(targetParameter) != Support.Singleton360.GetIsInstance(importParameter)) // IsInstance
                    { 
                        Support.Holder20.SetIsInstance(targetParameter, Support.Singleton360.GetIsInstance(importParameter));
                    }
                    
                    if (Support.Holder3494.GetUserModifiable(targetParameter) != Support.Holder3494.GetUserModifiable(importParameter)) // UserModifiable
                    {
                        Support.StaticHolder211.SetUserModifiable(targetParameter, Support.Holder3494.GetUserModifiable(importParameter));
                    }
                    
                    if (Support.CategoriesTextReader.GetApplicableCategories(targetParameter) != Support.CategoriesTextReader.GetApplicableCategories(importParameter)) // ApplicableCategories 
                    {
                        Support.InstanceHolder1422.SetApplicableCategories(targetParameter, Support.CategoriesTextReader.GetApplicableCategories(importParameter));
                    }

                    if (Support.InstanceHolder243.GetDescription(targetParameter) != Support.InstanceHolder243.GetDescription(importParameter)) // Description
                    {
                        Support.SharedInstance289.SetDescription(targetParameter, Support.InstanceHolder243.GetDescription(importParameter));
                    }

                    Support.CategoryWriter.SetCategories(targetParameter, importingCategoryInfos);
                }
            }

            // Applies to matched and new entries alike. A shared-storage entry without a shared
            // category gets the category equal to the first checked importing category. If there
            // is none, it gets the first category of the categories view model.
            if (Support.InstanceHolder4024.IsSharedParameter(Support.ParameterStorageReader.GetDataStorage(targetParameterterInfo))) // if parameterStorage is Shared Parameter
            {
                if (Support.SharedCategoryReader.GetSharedCategory(targetParameterterInfo) == null)
                {
                    var categoriesViewModel = Support.SingletonHolder1373.GetCategoriesViewModel();
                    var shareParamCategory = Support.CategoryListReader.GetCategories(categoriesViewModel).FirstOrDefault(p => p.Equals(importingCategoryInfos.FirstOrDefault()));
                    if (shareParamCategory == null)
                    {
                        shareParamCategory = Support.CategoryListReader.GetCategories(categoriesViewModel).FirstOrDefault();
                    }

                    Support.StaticHolder3802.SetSharedCategory(targetParameterterInfo, shareParamCategory);
                }
            }
                                
            // Runs for every matched, writable entry, including new ones skipped above. It applies
            // the group, mapping parameter and categories.
            if (found)
            {
                if (!Support.ReadOnlyChecker.IsReadOnly2(targetParameter))
                {
                    var modelGroupInfo = Support.GroupListReader.GetGroups(targetParameter).FirstOrDefault(p => p.Equals(importParameter.GroupInfo));
                    if (modelGroupInfo != null)
                    {
                        var currentGroupInfo = Support.GroupReader.GetGroup(targetParameter);
                        if ((currentGroupInfo == null ? null : Support.GroupLabelProvider.GetGroupName(currentGroupInfo)) != Support.GroupLabelProvider.GetCategoryName(modelGroupInfo))
                        {
                            Support.SharedHolder274.SetGroup(targetParameter, modelGroupInfo);
                        }
                    }

                    if (Support.GroupLabelProvider.GetCategoryName(Support.GroupTypeReader.GetGroupType(targetParameter)) != Support.GroupLabelProvider.GetCategoryName(Support.GroupTypeReader.GetGroupType(importParameter))) // GroupType
                    {
                        Support.SingletonHolder0624.SetMappingParameter(targetParameter, Support.MappingParameterReader.GetMappingParameters(targetParameter).FirstOrDefault(m => m.IsEqual(importParameter.MappingParameter)));
                    }
                    
                    Support.CategoryWriter.SetCategories(targetParameter, importingCategoryInfos);
                }
            }

            // The group action is copied for every match, even a read-only one.
            if (found)
            {
                if (Support.SingletonHolder3793.GetGroupAction(targetParameter) != Support.SingletonHolder3793.GetGroupAction(importParameter)) // ParameterGroupAction
                { 
                    Support.GroupActionWriter.SetGroupAction(targetParameter, Support.SingletonHolder3793.GetGroupAction(importParameter));
                }
            }
            if (!found)
            {
                Support.SingletonHolder3714.AddParameter(parametersToBeAdded, targetParameterterInfo);
            }                    
        }
                
        // Appends the queued new entries only after all matching is done.
        if (Support.SharedHolder232.GetCount(parametersToBeAdded) > 0)
        {
            foreach (var parameterInfo in parametersToBeAdded)
            {
                Support.InstanceHolder202.AddParameter(parameters, parameterInfo);
            }
        }

        // Refreshes the list view after merging, including when nothing changed.
        Support.ParameterViewRefresher.Refresh(this);
    }
    
    /// <summary>
    /// Sets the group action on every selected row from the combo box value. The value is PinOnly
    /// when the formatted selection matches the pin-only label, and None for anything else.
    /// </summary>
    [BindableMethod("ParameterGroupActionChanged")]
    public void ParameterGroupActionChanged(object sender)
    {
        // Does nothing when there is no selection or the selection count is below one.
        if (Support.SingletonHolder0693.GetSelectedItems(this) == null || Support.SelectionCounter.GetCount(Support.SingletonHolder0693.GetSelectedItems(this)) < 1)
        {
            return;
        }
        
        // The sender must be a ComboBox; any other sender leaves the rows unchanged.
        if (Support.ControlCaster.AsComboBox(sender) is not ComboBox cmb)
        {
            return;
        }
        
        var selectedParameters = Support.SingletonHolder0693.GetSelectedItems(this);
        var groupAction = Support.StaticHolder1652.GetSelectedValue(cmb);
        
        foreach (var obj in selectedParameters)
        {
            var parameter = Support.RowParameterReader.GetParameterFromRow(obj);
            Support.GroupActionWriter.SetGroupAction(parameter, Support.Singleton258.IsPropertyNamed(Support.ValueFormatter.Format(groupAction), Support.GroupActionLabels.GetPinOnlyLabel()) ? ParameterGroupAction.PinOnly : ParameterGroupAction.None);    
        }
    }
    
    /// <summary>
    /// Looks for entries with update state Modified that still have unassigned categories. If any
    /// exist, it shows a Yes/No window 450 wide and returns false unless the result is true. With
    /// no such entries it returns true without asking.
    /// </summary>
    internal bool ConfirmModifiedParameters()
    {
        var parametersToBeDeleted = Support.ParameterCollectionReader.GetParameters(this).Where(p => Support.Singleton292.GetUpdateState(p) == AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified && p.HasUnassignedCategories()).ToList();
        if (parametersToBeDeleted.Any())
        {
            var modifiedParametersErrorWindow = Support.StaticHolder2702.CreateMessageWindow(Support.MessageTexts.GetModifiedParametersMessage(), 450, MessageBoxButtons.YesNo);
            Support.SharedInstanceHolder175.SetTitle(modifiedParametersErrorWindow, Support.InstanceHolder423.GetTitle());
            Support.WindowOwnerSetter.SetOwner(modifiedParametersErrorWindow, Support.WindowFinder.GetWindow(this));
            var dialogResult = Support.DialogRunner.ShowDialog(modifiedParametersErrorWindow);
            if (!Support.Holder021.GetNullableValue(ref dialogResult))
            {
                return false;
            }
        }

        return true;
    }
        
    #endregion
}
