/*
 * View model behind a parameter grid. It filters rows by search text, state and storage kind,
 * toggles their checked state, renames them in batch through a dialog, and deletes or duplicates
 * them through base helpers. Export methods open a dialog and hand the enabled rows to
 * FamilyParamExcelExporter. Import methods load rows through the same exporter, let the user pick
 * rows in a dialog, and pass them to ImportParameterFromExcel. That method merges the picked rows
 * into Parameters: it updates matching rows in place and appends the rest with unique names.
 * Dialogs get Window as owner, so a window must be supplied at construction.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.ParaManager.ParaManager.ViewModels.SharedParameterEditorViewModel;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace AlneNex.One.ParaManager.ViewModels
{
    public partial class FamilyParameterModel : ParameterBaseModel
    {
        #region CTor

        protected bool SkipValueParam = false;
        /// <summary>
        /// Stores the owning window, which every dialog opened here uses as Owner, and creates a
        /// fresh status bar model.
        /// </summary>
        public FamilyParameterModel(Window window) : base(false)
        {
            OwnerWindow = window;
            StatusBarModel = new StatusBarViewModel(false) { };
            // The family storage filters (all, shared, family, built-in) that FilterParameters and
            // the family window's type header read.
            Bindings = ParametersStorge.CreateFilters(false);
        }

        #endregion

        #region Command

        /// <summary>
        /// Expression-bodied properties, so each read builds a new command object around the same
        /// handler.
        /// </summary>
        public CommandBase<ComboBox> ExportImportCommand => new(Export);
        public CommandBase<ComboBox> BatchChangedCommand => new(BatchAction);

        /// <summary>
        /// Adds through the base with false, the same flag this class passes to its base
        /// constructor and to DuplicateParameters.
        /// </summary>
        public ParameterInfo AddParameter() => base.AddParameter(false);
        #endregion



        #region Actions

        [BindableMethod(nameof(OnSearchTextChanged))]
        public virtual void OnSearchTextChanged()
        {
            RefreshSource();
        }

        [BindableMethod(nameof(OnHideUnCheckedClick))]
        public virtual void OnHideUnCheckedClick()
        {
            RefreshSource();
        }

        /// <summary>
        /// Shared by the search and hide-unchecked handlers so that both re-run the view's
        /// filtering the same way.
        /// </summary>
        private void RefreshSource()
        {
            // Counts the whole collection before the view is refreshed, so SourceCount is the
            // total and not the number of visible rows.
            this.SourceCount = this.Parameters.Count();

            // A failed refresh is logged and swallowed, so the handler never throws into the UI;
            // the grid simply keeps its previous view.
            try
            {
                CollectionViewSource.GetDefaultView(Parameters).Refresh();
            }
            catch (System.Exception ex)
            {
                SessionState.LoggerInstance.Error(ex);
            }
        }
        [BindableMethod(nameof(SetAllParametersStatus))]
        public void SetAllParametersStatus(bool isChecked)
        {
            // Applies to the whole collection, not just the selection, but rows that CanApplyEdit
            // rejects keep their current checked state.
            var selectedItems = this.Parameters;

            foreach (var selectedItem in selectedItems.Where(a => CanApplyEdit(a)))
            {
                selectedItem.IsSelected = isChecked;
            }
            // Raises a change notification for the model itself so bindings that depend on the
            // checked rows re-evaluate.
            this.NotifyOfPropertyChange(this);
        }


        [BindableMethod(nameof(SetSelectedParameterStatus))]
        public void SetSelectedParameterStatus(bool isChecked)
        {
            // Unlike SetAllParametersStatus there is no CanApplyEdit check here: every selected
            // row is set. The cast assumes each selection is a ParameterInfo.
            if (this.ParameterSelections?.Count > 0)
            {
                var selectedItems = this.ParameterSelections;

                foreach (var selectedItem in selectedItems)
                {
                    (selectedItem as ParameterInfo).IsSelected = isChecked;
                }
            }
            this.NotifyOfPropertyChange(this);
        }

        [BindableMethod(nameof(OnGridComoboxSelectionChanged))]
        public void OnGridComoboxSelectionChanged(ComboBox combo)
        {
            // Propagates the combo's choice only when more than one row is selected. With one row
            // or no selected item nothing is changed here, but the notification below still fires.
            if (ParameterSelections is not null && combo is not null && ParameterSelections.Count > 1 && combo.SelectedItem is not null)
            {
                ChangeBindingByProperty(ParameterSelections.Cast<ParameterInfo>().ToList(), combo);
            }
            this.NotifyOfPropertyChange(this);
        }

        /// <summary>
        /// Returns whether a row stays visible. Three filters run in order: the hide-existing
        /// filter, then the search text, then the storage settings. A row rejected by an earlier
        /// filter skips the later ones.
        /// </summary>
        public virtual bool FilterParameters(ParameterInfo parameterInfo, string searchText, bool hideExisting)
        {
            bool res = true;

            // With hideExisting on, only rows whose State has integer value 0 or whose ID is 0
            // pass.
            if (hideExisting)
            {
                res = (int)parameterInfo.State==0 ||  parameterInfo.ID==0;
            }
            
            // Matches on either Name or UniqueIdRef. Both the row's values and the search text
            // are lowered, so the match ignores case.
            if (res && !searchText.IsNullorWhiteSpace())
            {
                res = parameterInfo.Name.ToLowerSafe().Contains(searchText.ToLowerSafe())
                            || parameterInfo.UniqueIdRef.ToLowerSafe().Contains(searchText.ToLowerSafe());
            }
            // Storage filter: setting 1 keeps shared parameters. Otherwise setting 2 keeps only
            // family parameters, and with neither setting a row is hidden. For example, a family
            // parameter with setting 1 on and setting 2 off is hidden.
            if (res)
            {
                if (Bindings[1].IsChecked && parameterInfo.Storge == ParametersStorgeEnum.SharedParameter)
                {
                    res = true;
                }
                else if (Bindings[2].IsChecked)
                {
                    res = parameterInfo.Storge == ParametersStorgeEnum.FamilyParameter;
                }
                else 
                {
                    res = false;
                }

                // Setting 3 exists only when Option has more than three entries. When it is on, it
                // re-admits built-in rows whatever the earlier storage branch decided.
                if (Bindings.Count > 3)
                {
                    if (Bindings[3].IsChecked)
                    {
                        if (parameterInfo.Storge == ParametersStorgeEnum.BuiltIn)
                        {
                            res = true;
                        }

                    }
                }
            }
            // The final verdict is reported back to the settings for every row, hidden or not,
            // before it is returned.
            SetValueCheckBoxSettingsByGrid(parameterInfo, res);
            return res;
        }
        public virtual void ModifyParameters(ModifyInfo modifyInfo, List<ParameterInfo> parameters)
        {
            // The dialog opens only when at least one row is assignable. Otherwise the user gets a
            // translated message and nothing changes.
            if (parameters.Any(a => IsAssignable(a)))
            {
                var modify = new Modify(modifyInfo);
                modify.Owner = OwnerWindow;
                var res = modify.ShowDialog();
                if (res == true)
                {
                    foreach (var parameterInfo in parameters.Where(a => IsAssignable(a)))
                    {
                        // Because && binds tighter than ||, a row is run through Replace when the
                        // non-empty ReplaceText occurs in its name, or when IsMatch accepts the
                        // name.
                        if (modifyInfo.ReplaceText != "" && parameterInfo.Name.Contains(modifyInfo.ReplaceText) || modifyInfo.IsMatch(parameterInfo.Name))
                        {
                            parameterInfo.Name = modifyInfo.ReplaceWithRegex(parameterInfo.Name);
                        }
                        // Prefix and suffix are added to every assignable row, replaced or not.
                        // For example, "Width" with Prefix "A_" and an empty suffix becomes
                        // "A_Width".
                        parameterInfo.Name = modifyInfo.Prefix + parameterInfo.Name + modifyInfo.Suffix;
                        // A row is flagged Modified only when its new name differs from OldValue.
                        // Rows whose State has integer value 0 keep their state even when renamed.
                        if (parameterInfo.OldValue != parameterInfo.Name)
                        {
                            if ((int)parameterInfo.State != 0)
                            {
                                parameterInfo.SetState(UpdateStates.Modified);
                            }
                        }
                    }
                }
            }
            else
            {
                _ = AlertService.ShowNoSelectionMessage(LanDictionary.GetTranslation("nothing_is_selected"));
            }

            return;
        }

        [BindableMethod(nameof(DeleteParameters))]
        public void DeleteParameters()
        {
            // A null or empty selection is a no-op; otherwise the selected rows are passed to the
            // list overload below.
            if (ParameterSelections is null || ParameterSelections.Count < 1)
            {
                return;
            }

            DeleteParameters(ParameterSelections.Cast<ParameterInfo>().ToList());
        }
        public override void DeleteParameters(List<ParameterInfo> parameters)
        {
            // Hands this model, the full collection and the rows to remove to the base
            // implementation.
            DeleteParameters(Parameters, parameters);
        }

        [BindableMethod(nameof(DuplicateParameters))]
        public void DuplicateParameters()
        {
            if (ParameterSelections is null || ParameterSelections.Count < 1)
            {
                return;
            }
            DuplicateParameters(ParameterSelections.Cast<ParameterInfo>().ToList());
        }
        public override void DuplicateParameters(List<ParameterInfo> parameters)
        {
            // Same pattern as delete; the false flag matches the one passed to the base
            // constructor.
            DuplicateParameters(Parameters, parameters, false);
        }

        public override void ExportToExcel()
        {
            // Only rows with a group type name go to the spreadsheet dialog. Each one is marked
            // selectable only when it is assignable.
            var counts = Parameters.Where(a => !string.IsNullOrEmpty(a.GroupTypeName)).ToList();

            counts.ForEach(a => a.IsSelectable = IsAssignable(a));

            var export = new ExportToExcel(counts.ToList(), true);

            export.Owner = OwnerWindow;
            var res = export.ShowDialog() as bool?;
            if (res == true)
            {
                // The save runs only when at least one row in the full collection is enabled. The
                // chosen columns are those left enabled in the dialog.
                if (Parameters.Where(a => a.IsEnabled == true).Count() > 0)
                {
                    var store = new FamilyParamExcelExporter(GetDocument(), GetLogger());
                    store.SaveExcelAsync(export.OrderedParameters.Where(a => a.IsEnabled).ToList(), export.OpenFile);
                }
            }

            // Every row is made selectable again after the dialog, whether it was accepted or
            // cancelled.
            Parameters.ToList().ForEach(a => a.IsSelectable = true);
        }

        public override void ExportToSharedParameterFile()
        {
            // Unlike the spreadsheet export, every row is offered, with selectability again set
            // from IsAssignable.
            var counts = Parameters.ToList();

            counts.ForEach(a => a.IsSelectable = IsAssignable(a));

            var export = new GroupParameters(counts, false);

            export.Owner = OwnerWindow;
            var res = export.ShowDialog() as bool?;
            if (res == true)
            {
                var store = new FamilyParamExcelExporter(GetDocument(), GetLogger());
                store.SaveSharedParameter(export.OrderedParameters.Where(a => a.IsEnabled).ToList());
            }
            // Afterwards every row is left non-selectable, whatever the dialog result.
            Parameters.ToList().ForEach(a => a.IsSelectable = false);
        }

        protected override void ImportFromExcel()
        {
            // Import runs in steps: load the rows, create a template when the load is empty,
            // reject duplicate names, then let the user pick rows in the dialog before merging.
            var store = new FamilyParamExcelExporter(GetDocument(), GetLogger());
            var excelFileExisted = false;
            var existedParameters = store.LoadExcel(ref excelFileExisted);
            // Stops when the loader sets the flag or returns null; in both cases nothing is shown
            // or merged.
            if (excelFileExisted || existedParameters == null)
            {
                return;
            }

            // An empty load triggers CreateExcelAsync. If that reports true the import ends
            // quietly; otherwise a header-error message is shown.
            if (existedParameters.Any() == false)
            {
                if(store.CreateExcelAsync())
                {
                    return;
                }

                _ = AlertService.ShowNoSelectionMessage(LanDictionary.GetTranslation("Common_File_HeaderError"));
                return;
            }

            // Names must be unique in the file. For example, 5 rows carrying only 4 distinct names
            // stop the import with a duplicate message.
            var nameCount = existedParameters.Count;
            var distinctNameCount = existedParameters.Select(a => a.Name).Distinct().Count();
            if (nameCount != distinctNameCount)
            {
                _ = AlertService.ShowNoSelectionMessage(LanDictionary.GetTranslation("Common_ParameterExistDuplicate"));
                return;
            }
            var export = new ExportToExcel(existedParameters, true, toImport: true);
            export.Owner = OwnerWindow;
            var resExport = export.ShowDialog() as bool?;

            if (resExport == true)
            {
                // Merges by UniqueIdRef or ID rather than by name. It passes what
                // UserChooseExcelFile returns as the spreadsheet flag, which allows UniqueId
                // values to be overwritten.
                ImportParameterFromExcel(Parameters, export.OrderedParameters, false, store.UserChooseExcelFile());
            }

            Parameters.ToList().ForEach(a => a.IsSelectable = false);
        }

        public override void ImportFromSharedParameterFile()
        {
            var excelFileExisted = false;
            // Uses the same loader contract as the spreadsheet import: a set flag or a null result
            // ends the import.
            var existedParameters = new FamilyParamExcelExporter(GetDocument(), GetLogger()).LoadSharedParameters(ref excelFileExisted);
            if (excelFileExisted || existedParameters == null)
            {
                return;
            }


            var groupEditBox = new GroupParameters(existedParameters, true);
            groupEditBox.Owner = OwnerWindow;
            var res = groupEditBox.ShowDialog() as bool?;
            if (res == true)
            {
                // Shared-parameter rows are matched by name, and with isExcelFile false their
                // UniqueId values are never copied.
                ImportParameterFromExcel(Parameters, groupEditBox.OrderedParameters, true, false);
            }

            Parameters.ToList().ForEach(a => a.IsSelectable = false);
            // Notifies after the merge so the grid shows the updated rows and any added ones.
            base.NotifyOfPropertyChange(this);
        }

        private void ImportParameterFromExcel(ObservableCollection<ParameterInfo> targetParameters, List<ParameterInfo> importedParameters, bool matchByName, bool isExcelFile = false)
        {
            #region glists
            if (importedParameters == null)
            {
                return;
            }

            // Only rows left checked in the dialog are merged. Each name is reset to its OldValue,
            // so renames made in the dialog are dropped.
            importedParameters = importedParameters.Where(a => a.IsEnabled).ToList();

            importedParameters.ForEach(a => a.Name = a.OldValue);

            // Collects rows with no match. They are added to the target only after the loop, so
            // lookups during the loop never find them.
            var rpBuildIns = new List<ParameterInfo>();


            bool isRavitNameWasChanged = false;

            foreach (var fromExcel in importedParameters)
            {

                ParameterInfo existedParameter;

                // Matching by name also marks the hit as IsNewParameter. That excludes it from the
                // field copy below, and the flag is overwritten from the imported row at the end
                // of the iteration.
                if (matchByName)
                {
                    existedParameter = targetParameters.FirstOrDefault(a => a.Name == fromExcel.Name);
                    if (existedParameter is not null)
                    {
                        existedParameter.IsNewParameter = true;
                    }
                }
                else
                {
                    // Without name matching, a row matches on UniqueIdRef first, then on a
                    // non-zero ID. An imported row with ID 0 and no UniqueIdRef match becomes new.
                    existedParameter = fromExcel.UniqueIdRef.IsNullorWhiteSpace() ? null : targetParameters.FirstOrDefault(a => a.UniqueIdRef == fromExcel.UniqueIdRef);
                    if (existedParameter is null)
                    {
                        if (fromExcel.ID != 0)
                        {
                            existedParameter = targetParameters.FirstOrDefault(a => a.ID == fromExcel.ID);
                        }
                    }
                }
                var isExisted = false;
                ParameterInfo theModel;
                if (existedParameter is not null)
                {
                    theModel = existedParameter;
                    isExisted = true;
                }
                else
                {
                    theModel = fromExcel;
                }
                if(isExisted)
                {
                    // Full field copy runs only on matched rows that are not built-in, not shared
                    // and not marked IsNewParameter. Storage, discipline, unit type, group and
                    // ribbon group are taken from the imported row.
                    if(!theModel.IsBuiltIn)
                    {
                        if (!theModel.IsSharedParameter)
                        {
                            if(!theModel.IsNewParameter)
                            {
                                theModel.OldValue = fromExcel.OldValue;
                                if (theModel.Storge.Name != fromExcel.Storge.Name)
                                {
                                    theModel.Storge = theModel.Storges.FirstOrDefault(a => a == fromExcel.Storge);
                                }

                                if(theModel.Discipline.Name != fromExcel.Discipline.Name)
                                {
                                    theModel.Discipline = theModel.Disciplines.FirstOrDefault(a => a == fromExcel.Discipline);
                                }
                                theModel.UnitType = theModel.UnitTypes.FirstOrDefault(a => a == fromExcel.UnitType);

                                // When the row has no group type name, its discipline is rebuilt
                                // from the imported unit type's DisciplineName and the unit type
                                // is picked again against that discipline.
                                if(theModel.GroupTypeName is null)
                                {
                                    var disciplineName = ParameterTypeInfo.AllTypes.FirstOrDefault(a => a == fromExcel.UnitType).DisciplineName;

                                    theModel.Discipline = theModel.Disciplines.FirstOrDefault(a => a.Name == disciplineName);
                                    theModel.UnitType = theModel.UnitTypes.FirstOrDefault(a => a == fromExcel.UnitType);
                                }
                                var groupExcel = theModel.Groups.FirstOrDefault(a => a == fromExcel.SelectedGroup);
                                if (groupExcel is not null)
                                {
                                    if (theModel.SelectedGroup?.Name != groupExcel.Name)
                                        theModel.SelectedGroup = groupExcel;
                                }
                                if (theModel.GroupForRibbon.Name != fromExcel.GroupForRibbon.Name)
                                {
                                    theModel.GroupForRibbon = theModel.MappingParameters.FirstOrDefault(a => a == fromExcel.GroupForRibbon);
                                }
                                // Instance, visibility, reporting and value are copied only for
                                // rows whose storage is not FamilyParameter. The value is copied
                                // only when the row's state is not Existing.
                                if (theModel.Storge != ParametersStorgeEnum.FamilyParameter)
                                {
                                    if (theModel.IsInstance != fromExcel.IsInstance)
                                    {
                                        theModel.Instance = fromExcel.IsInstance;
                                    }
                                    if (theModel.IsVisible != fromExcel.IsVisible)
                                    {
                                        theModel.IsVisible = fromExcel.IsVisible;
                                    }
                                    if (theModel.Reporting != fromExcel.Reporting)
                                    {
                                        theModel.Reporting = fromExcel.Reporting;
                                    }
                                    if (theModel.State != UpdateStates.Existing)
                                    {
                                        if (theModel.Value != fromExcel.Value)
                                        {
                                            theModel.Value = fromExcel.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Any row without a group type name, matched or new, gets the category of the same
                // name from the shared categories model. It falls back to the first category when
                // the name is unknown.
                if (string.IsNullOrEmpty(theModel.GroupTypeName))
                {
                    var categoriesModel = FamilyTypeCategoriesViewModel.Instance;
                    var category = categoriesModel.Categories.FirstOrDefault(a => a.Name == fromExcel.Category.Name);
                    if(category is null)
                    {
                        category = categoriesModel.Categories.FirstOrDefault();
                    }
                    theModel.Category = category;
                }

                if (isExisted)
                {
                    if (!theModel.IsBuiltIn)
                    {
                        // A matched shared parameter takes the imported name only when OldValue
                        // differs, and is then flagged Modified.
                        if (theModel.IsSharedParameter)
                        {
                            if (theModel.OldValue != fromExcel.OldValue)
                            {
                                theModel.OldValue = fromExcel.OldValue;
                                theModel.Name = fromExcel.Name;
                                theModel.SetState(UpdateStates.Modified);
                            }
                        }

                        if (!theModel.IsReadOnly)
                        {
                            var newGroup = theModel.Groups.FirstOrDefault(a => a.Name == fromExcel.SelectedGroup?.Name);
                            if (newGroup is not null)
                            {
                                if (theModel.SelectedGroup?.Name != newGroup.Name)
                                    theModel.SelectedGroup = newGroup;
                            }
                            if (theModel.GroupForRibbon.Name != fromExcel.GroupForRibbon.Name)
                            {
                                theModel.GroupForRibbon = theModel.MappingParameters.FirstOrDefault(a => a == fromExcel.GroupForRibbon);
                            }

                            // UniqueId is overwritten only for user-editable rows from a
                            // spreadsheet, and only when at least one side is non-blank, so two
                            // blank ids never trigger a write.
                            if (theModel.IsUserEditable && isExcelFile)
                            {
                                if (theModel.UniqueId != fromExcel.UniqueId)
                                {
                                    if (!theModel.UniqueId.IsNullorWhiteSpace() || !fromExcel.UniqueId.IsNullorWhiteSpace())
                                    {
                                        theModel.UniqueId = fromExcel.UniqueId;
                                    }
                                }
                            }
                            // UniqueIdRef is synced only while UniqueId is blank, so a row with a
                            // UniqueId keeps its own reference.
                            if (theModel.UniqueId.IsNullorWhiteSpace())
                            {
                                if (theModel.UniqueIdRef != fromExcel.UniqueIdRef)
                                {
                                    if (fromExcel.UniqueIdRef != "" || theModel.UniqueIdRef != null)
                                    {
                                        theModel.UniqueIdRef = fromExcel.UniqueIdRef;
                                    }
                                }
                            }
                        }

                        if (theModel.State != UpdateStates.Existing)
                        {
                            if (theModel.Value != fromExcel.Value)
                            {
                                theModel.Value = fromExcel.Value;
                            }
                        }
                    }
                    else
                    {
                        // Built-in rows get only the identifier updates; their name, group and
                        // value stay as they are.
                        if (!theModel.IsReadOnly)
                        {
                            if (theModel.IsUserEditable && isExcelFile)
                            {
                                if (theModel.UniqueId != fromExcel.UniqueId)
                                {
                                    if (!theModel.UniqueId.IsNullorWhiteSpace() || !fromExcel.UniqueId.IsNullorWhiteSpace())
                                    {
                                        theModel.UniqueId = fromExcel.UniqueId;
                                    }
                                }
                            }
                            if (theModel.UniqueId.IsNullorWhiteSpace())
                            {
                                if (theModel.UniqueIdRef != fromExcel.UniqueIdRef)
                                {
                                    if (fromExcel.UniqueIdRef != "" || theModel.UniqueIdRef != null)
                                    {
                                        theModel.UniqueIdRef = fromExcel.UniqueIdRef;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!isExisted)
                {
                    // Unmatched rows are named against both the target and rows already queued in
                    // this import. Two imported rows with the same name therefore end up with
                    // distinct names.
                    var pieces = targetParameters.Concat(rpBuildIns);
                    var name = LabelMappings.DoubleGetNewName(theModel.Name, pieces);
                    if(name != theModel.Name)
                    {
                        // A rename also updates OldValue, and the flag makes a single message
                        // appear after the loop however many rows were renamed.
                        isRavitNameWasChanged=true;
                        theModel.OldValue = name;
                        theModel.Name = name;
                    }
                    rpBuildIns.Add(theModel);
                }
                // Every merged row, matched or new, ends with the imported row's IsNewParameter
                // value, replacing the flag set during name matching.
                theModel.IsNewParameter = fromExcel.IsNewParameter;
            }

            if (isRavitNameWasChanged)
            {
                _ = AlertService.ShowNoSelectionMessage(LanDictionary.GetTranslation("Common_Duplicated"));
            }

            // Queued rows are appended in import order once all matching is done.
            if (rpBuildIns.Count() > 0)
            {
                foreach (var rpBuiltIn in rpBuildIns)
                {
                    targetParameters.Add(rpBuiltIn);
                }
            }
            #endregion
        }
        #endregion
    }
}
