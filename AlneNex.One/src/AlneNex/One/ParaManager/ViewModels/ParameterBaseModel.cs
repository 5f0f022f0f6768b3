/*
 * Provides the shared logic for the grid windows that edit parameters. Toolbar combo boxes route
 * batch actions to abstract delete, duplicate, import and export members that subclasses
 * implement, while the protected helpers do the actual work on a given collection. Changes that
 * must reach the model are handed to the CreateParameterEventHandler singleton and run through an
 * external event. That handler reports progress back through ProgressChanged and TaskFinished,
 * which are hooked up by AddEvent and must be unhooked by RemoveEvent. After each action,
 * UpdateStatus recounts the rows by UpdateState and rebuilds the summary text shown with the grid.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.UIBehaviours.Extensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using AlneNex.One.LanDict;
using System;
using System.Linq;
using AlneNex.One.ParaManager.UI.Windows;
using System.Collections;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.ParaManager.Core;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models.Enums;
using Support;

namespace AlneNex.One.ParaManager.ViewModels
{
    /// <summary>
    /// Subclasses supply the delete, duplicate, import and export behaviour. They must also assign
    /// CancelDatagridCellEdit, because several methods here call that delegate directly.
    /// </summary>
    public abstract partial class ParameterBaseModel : ViewModelBase
    {
        /// <summary>
        /// Callback that ends any pending edit in a grid cell. It is called first in most actions
        /// so that half-typed values are settled before rows are added, removed or counted.
        /// </summary>
        public delegate void CancelDgCellEditDelegate();

        /// <summary>
        /// Rows shown in the grid. Its setter raises no change notification, so the view only sees
        /// a replacement collection if it rebinds.
        /// </summary>
        ObservableCollection<ParameterInfo> parameters;
        public ObservableCollection<ParameterInfo> Parameters
        {
            get => parameters;
            set => parameters = value;
        }

        /// <summary>
        /// Binding choices used by ParameterTypeBinding. That method reads positions 0, 1 and 2, so
        /// the list must hold at least three entries.
        /// </summary>
        List<ParametersStorge> bindings;
        public List<ParametersStorge> Bindings
        {
            get => bindings;
            set => bindings = value;
        }

        /// <summary>
        /// Other than CancelEdit, no caller checks this delegate for null, so invoking it while it
        /// is unset throws.
        /// </summary>
        CancelDgCellEditDelegate cancelDatagridCellEdit;
        public CancelDgCellEditDelegate CancelDatagridCellEdit
        {
            get => cancelDatagridCellEdit;
            set => cancelDatagridCellEdit = value;
        }


        List<Column> columns;
        /// <summary>
        /// Grid rows the view reports as selected. The bulk-edit handlers cast every item to
        /// ParameterInfo.
        /// </summary>
        IList selectedItems;
        public IList SelectedItems
        {
            get => selectedItems;
            set
            {
                selectedItems = value;
                OnPropertyChanged(() => SelectedItems);
            }
        }

        private double progressValue;
        public double ProgressValue
        {
            get => progressValue;
            set
            {
                progressValue = value;
                OnPropertyChanged(nameof(ProgressValue));
            }
        }

        private string progressStatus;
        public string ProgressStatus
        {
            get => progressStatus;
            set
            {
                progressStatus = value;
                OnPropertyChanged(nameof(ProgressStatus));
            }
        }

        /// <summary>
        /// Fixed at true.
        /// </summary>
        public bool HideWhenNoValueColumn => true;

        private string totalStatus;

        public string TotalStatus
        {
            get => totalStatus;
            set
            {
                totalStatus = value;
                OnPropertyChanged(nameof(TotalStatus));
            }
        }

        public List<Column> Columns
        {
            get => columns;
            set
            {
                columns = value;
                OnPropertyChanged(() => Columns);
            }
        }
        /// <summary>
        /// Set to true while a batch is sent to the model and back to false when the handler
        /// finishes. It raises no change notification, so commands only see the new value when they
        /// next re-query.
        /// </summary>
        bool isProcessing;

        public bool IsProcessing { get => isProcessing; set => isProcessing = value; }

        /// <summary>
        /// Fills in the starting progress and summary text and builds the optional columns. For
        /// example, isModel true gives seven columns (five fixed, Category, GUID), while false
        /// gives six.
        /// </summary>
        public ParameterBaseModel(bool isModel)
        {
            Parameters = [];
            ProgressStatus = $"{LanDictLang.DeploySources.Updating} 0%";
            TotalStatus = $"{LanDictLang.Database.Total} 0 | " + $"{LanDictLang.ParameterWindow.Created} 0 | " + $"{LanDictLang.ParameterWindow.Modified} 0 | " + $"{LanDictLang.ParameterWindow.Existing} 0";

            // Initialize Columns
            columns =
                [
                    new () { Header = LanDictLang.ParameterWindow.Mandatory, IsMainColumn = false, IsVisible = true },
                    new () { Header = LanDictLang.ParameterWindow.Comment, IsMainColumn = false, IsVisible = false },
                    new () { Header = LanDictLang.ParameterWindow.UserModifiable, IsMainColumn = false, IsVisible = false },
                    new () { Header = LanDictLang.Table.Visibility, IsMainColumn = false, IsVisible = false },
                    new () { Header = LanDictLang.Table.HideWhenNoValue, IsMainColumn = false, IsVisible = false }
                ];

            // Category comes before GUID, so GUID is always the last column.
            if (isModel) columns.Add(new () { Header = LanDictLang.Database.Category, IsMainColumn = false, IsVisible = false });

            columns.Add(new () { Header = "GUID", IsMainColumn = false, IsVisible = false });
        }

        /// <summary>
        /// Syncs the combo box index with the three binding flags. If entries 1 and 2 are both
        /// checked, entry 0 is checked and index 0 is chosen. If only one of them is checked, its
        /// index is chosen. If neither is checked, entry 0 is cleared and index 0 is chosen.
        /// </summary>
        public void ParameterTypeBinding(ComboBox comboBox)
        {
            // Checks the case where both are checked first, because the single-flag checks below
            // would otherwise return early with index 1.
            if (Bindings[1].IsChecked)
            {
                if (Bindings[2].IsChecked)
                {
                    Bindings[0].IsChecked = true;
                    comboBox.SelectedIndex = 0;
                    return;
                }
            }
            if (Bindings[1].IsChecked)
            {
                comboBox.SelectedIndex = 1;
                return;
            }
            if (Bindings[2].IsChecked)
            {
                comboBox.SelectedIndex = 2;
                return;
            }
            // Reached only when entries 1 and 2 are both unchecked.
            Bindings[0].IsChecked = false;
            comboBox.SelectedIndex = 0;
        }

        public abstract void DeleteParameters(List<ParameterInfo> parameters);
        public abstract void DuplicateParameters(List<ParameterInfo> parameters);
        public abstract void ExportToExcel();
        public abstract void ExportToSharedParameterFile();
        protected abstract void ImportFromExcel();
        public abstract void ImportFromSharedParameterFile();

        /// <summary>
        /// Create a new parameter and add it to the bounded list
        /// </summary>
        /// <returns>return a new ParameterInfo object instance</returns>
        public ParameterInfo AddParameter(bool fromModel)
        {
            // Appends a blank row with a unique default name and text data type, then returns it
            // so the caller can focus or edit it.
            CancelDatagridCellEdit();

            // Generates the name from the current rows and then passes it through
            // LabelMappings.GetUniqueLabel against the same rows, so it does not clash with an
            // existing row.
            string name = LabelMappings.GetUniqueLabel(ParameterInfo.GenerateUniqueName([.. Parameters], [], false), Parameters);
            ParameterInfo parameter = new();
            parameter.Name = name;
            parameter.Value = name;
            // Model rows default to a shared-parameter entry type, and other rows to a family
            // parameter. If no allowed entry type matches, FirstOrDefault leaves the entry type
            // null.
            if (fromModel) parameter.EntryType = parameter.AllowedEntryTypes.FirstOrDefault(a => a.ParameterStorge == ParametersStorgeEnum.SharedParameter);
            else parameter.EntryType = parameter.AllowedEntryTypes.FirstOrDefault(a => a.ParameterStorge == ParametersStorgeEnum.FamilyParameter);
            // The kind the grids read (IsSystemParameter, EnableState) follows the entry type.
            parameter.IsFamilyParameter = parameter.EntryType?.Storge == ParametersStorgeEnum.FamilyParameter;
            // Picks the allowed type whose TypeString is "Text". The value is null if there is
            // none.
            parameter.TypeValue = parameter.AllowedTypes.FirstOrDefault(x => x.TypeString != null && x.TypeString == "Text");
            Parameters.Add(parameter);
            return parameter;
        }

        public void BatchAction(ComboBox comboBox)
        {
            // Applies the chosen delete or duplicate action to the rows whose IsSelected flag is
            // set. Placeholder or unknown selections do nothing and return before the reset below.
            CancelDatagridCellEdit();

            BatchAction? batchActions = comboBox.SelectedItem as BatchAction;
            if (batchActions is null || batchActions.IsPlaceholder) return;

            // Copies the selection into a list first, because deleting or duplicating changes
            // Parameters while the rows are processed.
            List<ParameterInfo> selectedParameters = [.. Parameters.Where((x) => x.IsSelected)];
            if (selectedParameters.Count > 0)
            {
                switch (batchActions.BatchActionEnum)
                {
                    case BatchActionEnum.Delete:
                        DeleteParameters(selectedParameters);
                        break;
                    case BatchActionEnum.Duplicate:
                        DuplicateParameters(selectedParameters);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With no selected rows, the user is shown the no-selection message instead.
                bool shown = AlertService.ShowNoSelectionMessage(AlneNex.One.LanguageDictionary.LangDictPM.PleaseSelectOneOrMoreParameters);
            }
            // Resetting to index 0 puts the combo box back on its first entry so the same action
            // can be chosen again.
            comboBox.SelectedIndex = 0;
            UpdateStatus();
        }
        /// <summary>
        /// Adds a copy of each given row to sourceCollection, marked ToDuplicate.
        /// </summary>
        protected void DuplicateParameters(ObservableCollection<ParameterInfo> sourceCollection, List<ParameterInfo> parameters, bool fromModel)
        {
            CancelDatagridCellEdit();

            List<ReportInfo> reports = [];
            for (int i = 0; i < parameters.Count; i++)
            {
                // Each copy gets an empty UUID, a new name worked out against the whole
                // collection, and a Value equal to that name.
                ParameterInfo duplicatedParameter = (ParameterInfo)parameters[i].Clone();
                duplicatedParameter.Guid = "";
                duplicatedParameter.Name = parameters[i].GetDuplicateName([.. sourceCollection]);
                duplicatedParameter.Value = duplicatedParameter.Name;
                // UpdateStatus counts ToDuplicate rows together with ToCreate ones.
                duplicatedParameter.UpdateState = UpdateStates.ToDuplicate;
                if (fromModel) duplicatedParameter.EntryType = duplicatedParameter.AllowedEntryTypes.FirstOrDefault(a => a.ParameterStorge == ParametersStorgeEnum.SharedParameter);
                // A copy is skipped if the collection already holds a row equal to it.
                if (!sourceCollection.Any(a => a.Equals(duplicatedParameter))) sourceCollection.Add(duplicatedParameter);
            }
            if (reports.Count > 0)
            {
                UIReport viewCodeDialog = new(reports, false);
                viewCodeDialog.Owner = System.Windows.Application.Current.MainWindow;
                viewCodeDialog.ShowDialog();
            }
            UpdateStatus();
        }

        /// <summary>
        /// Asks for confirmation, then marks the given rows ToDelete and deselects them.
        /// </summary>
        protected void DeleteParameters(ObservableCollection<ParameterInfo> sourceCollection, List<ParameterInfo> parameters)
        {
            CancelDatagridCellEdit();

            YesNoWindow yesNoDialog = new (LanDictLang.WarningStrings.Removeconfirmation);
            yesNoDialog.Owner = OwnerWindow;
            yesNoDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (yesNoDialog.ShowDialog() == true)
            {
                try
                {
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        // Rows not yet in the model, rows used by no elements, or any row when
                        // OverrideInUseWarnings is on, are taken out of the grid straight away.
                        // Other rows stay visible while marked ToDelete.
                        if (parameters[i].UpdateState == UpdateStates.ToCreate || parameters[i].ElementsCount == 0 || Properties.Settings.Default.OverrideInUseWarnings)
                            sourceCollection.Remove(parameters[i]);
                        // Every row except a new one is marked ToDelete, whether or not it was
                        // removed from sourceCollection, so the query below still includes it.
                        if (parameters[i].UpdateState != UpdateStates.ToCreate) parameters[i].UpdateState = UpdateStates.ToDelete;
                        parameters[i].IsSelected = false;
                    }

                    // Only the given rows marked ToDelete are sent to the model.
                    // For example, if one new row and one in-use row are deleted, only the in-use
                    // row is sent.
                    var deletedParameters = parameters.Where(x => x.UpdateState == UpdateStates.ToDelete).ToList();
                    if (deletedParameters.Count > 0)
                    {
                        // The rows are removed from Parameters later, when TaskFinished runs.
                        RaiseExternalEvent(deletedParameters);
                    }
                }
                catch (Exception ex)
                {
                    SessionState.LoggerInstance.LogError(ex);
                }
                // Refreshes the summary whether or not the loop threw, but only when the user
                // confirmed.
                UpdateStatus();
            }
        }

        /// <summary>
        /// Selecting a placeholder returns before the combo box is reset. Any exception from the
        /// chosen action is shown in a message box, and after that the combo box is reset and the
        /// summary refreshed.
        /// </summary>
        [BindableMethod("Export")]
        /// <summary>
        /// this is a handler for "Export" command
        /// </summary>
        public void Export(ComboBox comboBox)
        {
            try
            {
                BatchAction? batchActions = comboBox.SelectedItem as BatchAction;
                if (batchActions is not null)
                {
                    if (batchActions.IsPlaceholder) return;

                    // Ends cell edits only when a real action was chosen.
                    CancelDatagridCellEdit();

                    switch (batchActions.BatchActionEnum)
                    {
                        case BatchActionEnum.Export_Excel:
                            ExportToExcel();
                            break;
                        case BatchActionEnum.Import_Excel:
                            ImportFromExcel();
                            break;
                        case BatchActionEnum.Import_SharedParameter:
                            ImportFromSharedParameterFile();
                            break;
                        case BatchActionEnum.Export_SharedParameter:
                            ExportToSharedParameterFile();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                var dialogResult = MessageBox.Show(ex.Message, "ParaManager", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            comboBox.SelectedIndex = 0;
            UpdateStatus();
        }

        /// <summary>
        /// Copies one combo box choice to all the given rows. The combo box's SelectedValue binding
        /// name decides which Selected… property is set.
        /// </summary>
        public void ChangeBindingByProperty(List<ParameterInfo> parameters, ComboBox comboBox)
        {
            // Uses the name that the GetName extension returns for the combo box's SelectedValue
            // binding. It is matched against ParameterInfo property names, and any name not listed
            // below does nothing. The whole selected item, not the SelectedValue, is assigned to
            // each row.
            ChangeBindingByProperty(parameters, comboBox.GetName(Selector.SelectedValueProperty), comboBox.SelectedItem);
        }

        public void ChangeBindingByProperty(List<ParameterInfo> parameters, string property, dynamic allowedBinding)
        {
            // An empty list or a single row is left unchanged.
            if(parameters.Count<=1) return;

            switch (property)
            {
                case nameof(ParameterInfo.SelectedBinding):
                    parameters.ForEach((p) => { p.SelectedBinding = allowedBinding; });
                    break;
                case nameof(ParameterInfo.SelectedDiscipline):
                    parameters.ToList().ForEach((p) => { p.SelectedDiscipline = allowedBinding; });
                    break;
                case nameof(ParameterInfo.SelectedDataType):
                    parameters.ToList().ForEach((p) => { p.SelectedDataType = allowedBinding; });
                    break;
                case nameof(ParameterInfo.SelectedGroup):
                    parameters.ToList().ForEach((p) => { p.SelectedGroup = allowedBinding; });
                    break;
                case nameof(ParameterInfo.SelectedMap):
                    parameters.ToList().ForEach((p) => { p.SelectedMap = allowedBinding; });
                    break;
                default:
                    break;
            }
        }

        #region "Events methods"
        /// <summary>
        /// Must be paired with RemoveEvent. Otherwise the handler singleton keeps a reference to
        /// this view model and keeps updating it.
        /// </summary>
        public virtual void AddEvent()
        {
            CreateParameterEventHandler.Instance.ProgressReported += ProgressChanged;
            CreateParameterEventHandler.Instance.Finished += TaskFinished;
        }

        public virtual void RemoveEvent()
        {
            CreateParameterEventHandler.Instance.ProgressReported -= ProgressChanged;
            CreateParameterEventHandler.Instance.Finished -= TaskFinished;
        }

        /// <summary>
        /// Sends every grid row to the model and sets IsProcessing, which makes CanProceed return
        /// false until TaskFinished runs.
        /// </summary>
        public virtual void RaiseExternalEvent()
        {
            IsProcessing = true;
            RaiseExternalEvent(Parameters.ToList());
        }

        /// <summary>
        /// The list given here replaces whatever list the handler held before. The external event
        /// then runs the handler later, when Revit allows API calls, so completion is reported
        /// through TaskFinished rather than on return.
        /// </summary>
        public void RaiseExternalEvent(List<ParameterInfo> parameters)
        {
            // Throws when called off the main thread.
            this.ThrowIFNotOnMainThread();

            CreateParameterEventHandler.Instance.ParametersToCreate = parameters;
            ExternalEventRequest? exRequest = CreateParameterEventHandler.HandlerEvent.Raise();
        }
        /// <summary>
        /// Called by the handler for each step. The text update is marshalled to the owner window's
        /// dispatcher.
        /// </summary>
        public virtual void ProgressChanged(int percent, UpdateStates state, bool isInstance, string parameterName, string typeName = "")
        {
            OwnerWindow.Dispatcher.Invoke(() =>
              {
                  UpdateProgress(percent, state, isInstance, parameterName, typeName);
              });
            // Invoking an empty action at Background priority waits until pending higher-priority
            // dispatcher work, such as rendering, has run, so the progress bar repaints during the
            // batch.
            OwnerWindow.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Drops the rows marked ToDelete that were left in Parameters, resets the progress display
        /// and recounts the summary.
        /// </summary>
        public virtual void TaskFinished()
        {
            IsProcessing = false;
            // ToList takes a snapshot so that removing rows does not change the sequence being
            // enumerated.
            foreach (var parameter in Parameters.Where((p) => (p.UpdateState == UpdateStates.ToDelete)).ToList())
            {
                Parameters.Remove(parameter);
            }
            OwnerWindow.Dispatcher.Invoke(() =>
              {
                  UpdateProgress();
              });
            OwnerWindow.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            UpdateStatus();
        }
        #endregion
        #region "IProgress"
        /// <summary>
        /// Shows 100% and then sets the bar back to 0% and the starting text straight away, ready
        /// for the next run.
        /// </summary>
        private void UpdateProgress()
        {
            ProgressValue = 100;
            ProgressStatus = $"{LanDictLang.DeploySources.Updating} 100%";
            IsProcessing = false;
            ProgressValue = 0;
            ProgressStatus = $"{LanDictLang.DeploySources.Updating} 0%";
            UpdateStatus();
        }
        /// <summary>
        /// Builds text such as "Updating 40% - Create Instance Width" from the percent, the state
        /// label, the instance or type label and the parameter name.
        /// </summary>
        private void UpdateProgress(int i, UpdateStates state, bool isInstance, string parameterName, string typeName)
        {
            ProgressValue = i;
            string stateStatus = "";
            switch (state)
            {
                case UpdateStates.ToCreate:
                    stateStatus = LanDictLang.ParameterWindow.Create;
                    break;
                case UpdateStates.ToDelete:
                    stateStatus = LanDictLang.ParameterWindow.Delete;
                    break;
                case UpdateStates.ToDuplicate:
                    stateStatus = LanDictLang.ParameterWindow.Duplicate;
                    break;
                case UpdateStates.Modified:
                    stateStatus = LanDictLang.Basic.Modify;
                    break;
                case UpdateStates.UpdateType:
                    stateStatus = LanDictLang.Basic.Modify;
                    // For UpdateType, the type name is added after the modify label when one is
                    // given.
                    if (string.IsNullOrEmpty(typeName)==false) stateStatus += $" {typeName}";
                    break;
                default:
                    break;
            }
            // States not listed in the switch leave the state label empty, but the percent and
            // name are still shown.
            ProgressStatus = $"{LanDictLang.DeploySources.Updating} {i}% - {stateStatus}" + ((isInstance) ? $" {LanDictLang.Database.Instance} " : $" {LanDictLang.Database.Type} ") + parameterName;
        }

        /// <summary>
        /// Recounts the rows from their UpdateState on every call. ToCreate and ToDuplicate are
        /// counted together, and Modified rows are counted both on their own and as part of the
        /// Existing total.
        /// </summary>
        public virtual void UpdateStatus()
        {
            int totalCount = Parameters.Count();
            int createdCount = Parameters.Count(x => x.UpdateState == UpdateStates.ToCreate || x.UpdateState == UpdateStates.ToDuplicate);
            int modifiedCount = Parameters.Count(x => x.UpdateState == UpdateStates.Modified);
            int existingCount = Parameters.Count(x => x.UpdateState == UpdateStates.Existing) + modifiedCount;
            TotalStatus = $"{LanDictLang.Database.Total} {totalCount} | " + $"{LanDictLang.ParameterWindow.Created} {createdCount} | " + $"{LanDictLang.ParameterWindow.Modified} {modifiedCount} | " + $"{LanDictLang.ParameterWindow.Existing} {existingCount} ";
        }
        #endregion


        /// <summary>
        /// Sets IsUserModifiable on every selected row. The value is true only when the combo box's
        /// selected value text equals the CheckAll label, and false for any other choice.
        /// </summary>
        [BindableMethod("UserModifiableChanged")]
        public void UserModifiableChanged(object sender)
        {
            if (SelectedItems is null || SelectedItems.Count < 1) return;

            var comboBox = sender.TryGetAs<ComboBox>();
            if (comboBox is null) return;

            foreach (var item in SelectedItems.Cast<ParameterInfo>().ToList())
            {
                item.IsUserModifiable = comboBox.SelectedValue.ToString() == LanDictLang.ParameterWindow.CheckAll;
            }
        }
        /// <summary>
        /// Same rule as UserModifiableChanged, applied to Visible.
        /// </summary>
        [BindableMethod("VisibilityChanged")]
        public void VisibilityChanged(object sender)
        {
            if (SelectedItems is null || SelectedItems.Count < 1) return;

            var comboBox = sender.TryGetAs<ComboBox>();
            if (comboBox is null) return;

            foreach (var item in SelectedItems.Cast<ParameterInfo>().ToList())
            {
                item.IsVisible = comboBox.SelectedValue.ToString() == LanDictLang.ParameterWindow.CheckAll;
            }
        }

        /// <summary>
        /// Same rule as UserModifiableChanged, applied to HideWhenNoValue.
        /// </summary>
        [BindableMethod("HideWhenNoValueChanged")]
        public void HideWhenNoValueChanged(object sender)
        {
            if (SelectedItems is null || SelectedItems.Count < 1) return;

            var comboBox = sender.TryGetAs<ComboBox>();
            if (comboBox is null) return;

            foreach (var item in SelectedItems.Cast<ParameterInfo>().ToList())
            {
                item.IsHideWhenNoValue = comboBox.SelectedValue.ToString() == LanDictLang.ParameterWindow.CheckAll;
            }
        }
        /// <summary>
        /// A new command object is created on every read, and it is enabled only while no batch is
        /// running.
        /// </summary>
        public CommandBase OkCommand => new CommandBase(Execute, CanProceed);

        /// <summary>
        /// Null-checked form of calling CancelDatagridCellEdit, so it does nothing when no callback
        /// is set.
        /// </summary>
        protected void CancelEdit()
        {
            var cancelEdit = CancelDatagridCellEdit;
            if (cancelEdit is not null)
            {
                cancelEdit.Invoke();
            }
        }
        /// <summary>
        /// Shows every column and then hides the ones marked as main columns, so only the optional
        /// columns end up visible.
        /// </summary>
        [BindableMethod("OnMenuItemSelected")]
        public void OnMenuItemSelected()
        {
            Columns.ForEach(x =>x.IsVisible = true);
            Columns.Where(x => x.IsMainColumn).ToList().ForEach(x => { x.IsVisible = false; });
        }
        /// <summary>
        /// Returns false while a batch is running; the parameter is not used.
        /// </summary>
        public bool CanProceed(object obj)
        {
            if (IsProcessing) return false;
            return true;
        }

        public void Execute()
        {
            
        }
    }
}
