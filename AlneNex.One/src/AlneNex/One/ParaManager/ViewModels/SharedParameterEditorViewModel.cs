/*
 * Backs a WPF editor of shared parameter definitions. Parameters holds the full working list, and
 * FilteredParameters is the view the grid shows. Search rebuilds FilteredParameters from
 * Parameters by name substring; otherwise the two lists are kept in step by hand whenever an entry
 * is added or removed. Some methods act on the grid's SelectedItems and others on entries whose
 * IsHighlighted flag is set, so the two kinds of selection must not be mixed up. Loading merges or
 * replaces the list from a file, and export writes highlighted entries after checking the shared
 * group list for clashes. Most changes end by refreshing the status label with the filtered count.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Input;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;


namespace AlneNex.One.ParaManager.ViewModels
{
    /// <summary>
    /// Keeps no view state beyond the host window set in the constructor and the optional
    /// StatusLabel. It reads and replaces the shared PubVars.Groups list, which is also used by the
    /// export check.
    /// </summary>
    public partial class SharedParameterEditorViewModel : ViewModelBase
    {
        #region Variables


        private ObservableCollection<BatchAction> _batchActions;
        /// <summary>
        /// Starts as an empty list rather than null, so the selection-driven methods have something
        /// to iterate before the view supplies a selection.
        /// </summary>
        private IList _selectedItems = new System.Collections.ArrayList();
        private BatchAction _selectedBatchAction;
        private int _selectedBatchIndex;
        /// <summary>
        /// Holds the prefix, suffix and reset options from the last confirmed rename dialog, so the
        /// next dialog receives them again. A cancelled dialog replaces it with a fresh instance.
        /// </summary>
        private ModifyInfo _modifyInfo;
        /// <summary>
        /// The query that FilteredParameters was last built for. Search compares against it to skip
        /// rebuilding when the text is unchanged.
        /// </summary>
        private string _lastSearchText;
        private string _searchText;
        /// <summary>
        /// Optional callback, run with each newly created entry after the entry has been named and
        /// added to both lists.
        /// </summary>
        private readonly Action<SharedParameterInfo> _onAddNewParameter;
        private ObservableCollection<SharedParameterInfo> _parameters;
        private ObservableCollection<SharedParameterInfo> _filteredParameters;
        private bool _sharedParameterFileLoaded;
        /// <summary>
        /// May be null; UpdateStatusSharedTab writes to it only when it is set.
        /// </summary>
        private TextBlock _statusLabel;


        #endregion Variables



        #region Constructor

        /// <summary>
        /// Creates an empty parameter list and a batch menu that holds only the unique id action.
        /// </summary>
        public SharedParameterEditorViewModel(Window modelWindow, Action<SharedParameterInfo> onAddNewParameter)
        {
            _onAddNewParameter = onAddNewParameter;
            SetHostWindow(modelWindow);

            _modifyInfo = new ModifyInfo(); ;

            // Assigned through the property rather than the field, so the setter also creates the
            // matching empty FilteredParameters.
            Parameters = new ObservableCollection<SharedParameterInfo>();

            List<BatchAction> batchItems = new();

            // The title is the translated UniqueId text, which is exactly the string
            // ParametersBatchActionChanged compares against to pick this action.
            batchItems.Add(new BatchAction() { Title = L10n.Tr(LangKeys.UniqueId), Width = 20, Percent = 1, ImagePath = new BitmapImage(new Uri(HelperClass.MakeResourceUri("ParaManager", "uniqueid.png"), UriKind.Relative)) });
            BatchActions = new ObservableCollection<BatchAction>(batchItems);
        }

        #endregion



        #region Properties

        /// <summary>
        /// Index of the batch combo. The handlers set it back to 0 after each action, so the combo
        /// returns to its first entry.
        /// </summary>
        public int SelectedBatchIndex
        {
            get => _selectedBatchIndex;
            set
            {
                _selectedBatchIndex = value;
                OnPropertyChanged(() => SelectedBatchIndex);
            }
        }

        public BatchAction SelectedBatchAction
        {
            get => _selectedBatchAction;
            set
            {
                _selectedBatchAction = value;
                OnPropertyChanged(() => SelectedBatchAction);
            }
        }

        public ObservableCollection<BatchAction> BatchActions
        {
            get { return _batchActions; }
            set
            {
                _batchActions = value;
                OnPropertyChanged(() => BatchActions);
            }
        }



        #region DeleteHighlightedParameters

        /// <summary>
        /// Acts on the grid's SelectedItems, not on the IsHighlighted flags. Nothing is removed
        /// unless the yes/no dialog returns true.
        /// </summary>
        [BindableMethod("DeleteHighlightedParameters")]
        public void DeleteHighlightedParameters()
        {
            if (SelectedItems == null || SelectedItems.Count < 1) return;

            // The selection is copied to a list before deleting, because DeleteSharedParameter
            // removes entries from the collections while the loop runs.
            var selectedParams = SelectedItems.Cast<SharedParameterInfo>().ToList();

            YesNoWindow window = new YesNoWindow(ParaManagerWindow.Instance);
            window.Owner = GetView();
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (window.ShowDialog() == true)
            {
                foreach (var sp in selectedParams)
                {
                    DeleteSharedParameter(sp);
                }
            }
        }

        #endregion



        #region DuplicateHighlightedParameters

        /// <summary>
        /// Clones each selected entry, marks the clones ToDuplicate and adds them under new names;
        /// the originals are left unchanged.
        /// </summary>
        [BindableMethod("DuplicateHighlightedParameters")]
        public void DuplicateHighlightedParameters()
        {
            if (SelectedItems == null || SelectedItems.Count < 1) return;

            var selectedParams = SelectedItems.Cast<SharedParameterInfo>().ToList().Select(c => c.Clone()).Cast<SharedParameterInfo>().ToList();
            selectedParams.ForEach(sp => sp.Update = UpdateStates.ToDuplicate);

            // Each clone starts its name search at counter 1, and DuplicateSharedParameter moves
            // past taken names. Duplicating "Width" gives "Width Copy 01", and running it again on
            // "Width" gives "Width Copy 02".
            int j = 1;
            foreach (var sp in selectedParams)
            {
                DuplicateSharedParameter(sp, j, sp.ParameterName, true);
            }
        }

        #endregion



        #region NewGuidForHighlightedParameters

        /// <summary>
        /// Assigns a fresh random GUID string in place to every selected entry; the Update state is
        /// left as it is.
        /// </summary>
        [BindableMethod("NewGuidForHighlightedParameters")]
        public void NewGuidForHighlightedParameters()
        {
            if (SelectedItems == null || SelectedItems.Count < 1) return;
            var selectedParams = SelectedItems.Cast<SharedParameterInfo>().ToList();

            foreach (var sp in selectedParams)
            {
                sp.CustomGUID = Guid.NewGuid().ToString();
            }
        }

        #endregion



        #region ParameterContextMenuOpening

        /// <summary>
        /// Marks the event handled when the filtered list is null or empty, which stops the context
        /// menu from opening. Otherwise the event is left alone.
        /// </summary>
        [BindableMethod("ContextMenuOpening")]
        public void ContextMenuOpening(object e)
        {
            var ctxMenuEvnt = e as ContextMenuEventArgs;
            if (ctxMenuEvnt is null) return;

            if (FilteredParameters is null || FilteredParameters.Count < 1) ctxMenuEvnt.Handled = true;
        }

        #endregion



        #region ParametersBatchActionChanged

        /// <summary>
        /// Runs the batch action picked in the combo. It chooses the branch by comparing the
        /// action's Title with translated keys, and applies it to highlighted entries of the
        /// filtered view.
        /// </summary>
        [BindableMethod("ParametersBatchActionChanged")]
        public void ParametersBatchActionChanged()
        {
            if (SelectedBatchAction is null)
            {
                SelectedBatchIndex = 0;
                return;
            }
            if (FilteredParameters is null)
            {
                SelectedBatchIndex = 0;
                return;
            }

            // A disabled action returns without resetting the index.
            if (SelectedBatchAction.IsDisabled) return;

            // Only highlighted entries that are visible count, so highlighted entries hidden by
            // the current search are never touched here.
            var selectedParams = FilteredParameters.Where(c => c.IsHighlighted).ToList();
            if (selectedParams.Count == 0)
            {
                // Shows a fading notice over the view; its return value is not used.
                bool success = HelperClass.FadeOutAndHide("پارامتری برای این عملیات انتحاب نشده است", GetView(), 250);
                SelectedBatchIndex = 0;
                return;
            }

            if (SelectedBatchAction.Title == L10n.Tr(LangKeys.Delete))
            {
                YesNoWindow window = new YesNoWindow(ParaManagerWindow.Instance);
                window.Owner = GetView();
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                if (window.ShowDialog() == true)
                {
                    foreach (var sp in selectedParams)
                    {
                        DeleteSharedParameter(sp);
                    }
                }
            }
            else if (SelectedBatchAction.Title == L10n.Tr(LangKeys.Duplicate))
            {
                // Same cloning as DuplicateHighlightedParameters, but seeded from the highlighted
                // entries instead of the grid selection.
                var selectedSPs = selectedParams.Select(c => c.Clone()).Cast<SharedParameterInfo>().ToList();
                selectedSPs.ForEach(sp => sp.Update = UpdateStates.ToDuplicate);

                int j = 1;
                foreach (var sp in selectedSPs)
                {
                    DuplicateSharedParameter(sp, j, sp.ParameterName, true);
                }
            }
            else if (SelectedBatchAction.Title == L10n.Tr(LangKeys.UniqueId))
            {
                foreach (var sp in selectedParams)
                {
                    sp.CustomGUID = Guid.NewGuid().ToString();
                }
            }

            // Reached after every branch, including a declined delete dialog or a title that
            // matches none of the keys.
            SelectedBatchIndex = 0;
        }

        #endregion

        /// <summary>
        /// Removes the entry by reference from both the master list and the filtered list, since
        /// they are separate collections holding the same objects. It does nothing while the
        /// filtered view is empty, even if Parameters still holds entries. Export is disabled once
        /// the master list becomes empty.
        /// </summary>
        private void DeleteSharedParameter(SharedParameterInfo spInfo)
        {
            if (FilteredParameters is null || FilteredParameters.Count < 1) return;

            if (Parameters.Contains(spInfo))
            {
                bool d = Parameters.Remove(spInfo);
            }
            if (FilteredParameters.Contains(spInfo))
            {
                bool m = FilteredParameters.Remove(spInfo);
            }

            if (Parameters.Count == 0)
            {
                ExportEnabled = false;
            }
            UpdateStatusSharedTab();

        }

        /// <summary>
        /// Finds a free name by recursion. With IsFirst, the name is name + " Copy " + a two-digit
        /// counter; otherwise it is name + space + a three-digit counter. For example, with IsFirst
        /// false and "P 001" and "P 002" already taken, base "P" resolves to "P 003". Each taken
        /// name costs one more recursive call.
        /// </summary>
        private void DuplicateSharedParameter(SharedParameterInfo spInfo, int i, string name, bool IsFirst = true)
        {
            var newName = IsFirst ? name + " Copy " + i.ToString("D2") : name + " " + i.ToString("D3");

            // An empty list can't clash, so the name check is skipped.
            if (Parameters.Count != 0)
            {
                if (Parameters.Any(c => c.ParameterName == newName))
                {
                    i += 1;
                    DuplicateSharedParameter(spInfo, i, name, IsFirst);
                    return;
                }
            }

            spInfo.ParameterName = newName;
            Parameters.Add(spInfo);
            // Added to the filtered view directly, without applying the current search text, so a
            // new entry shows even when it would not match.
            FilteredParameters.Add(spInfo);

            UpdateStatusSharedTab();
        }

        #endregion Properties



        #region Rename&ClearCommand

        /// <summary>
        /// A new command instance is created on every read of these properties.
        /// </summary>
        public ICommand RenameCommand => new DelegateCommand(RenameSpecifiedParameters);

        public ICommand ClearCommand => new DelegateCommand(RemoveAllParameters);



        /// <summary>
        /// Uses a two-option dialog, and cancelling it leaves everything unchanged. The first
        /// option keeps all entries but sets each one's Update to Existing. The second empties both
        /// lists, the shared PubVars.Groups and the status text, and disables export.
        /// </summary>
        private void RemoveAllParameters()
        {
            if (Parameters is null) return;

            var removalDialog = new RadioButtonWindow(ParaManagerWindow.Instance, L10n.Tr("پاک کردن پارامترهای انتخاب شده از پروژه"), L10n.Tr("پاک کردن پارامترهای انتخاب شده از پایگاه داده"), false).SetButtonWidth(400);
            removalDialog.Owner = GetView();
            removalDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (removalDialog.ShowDialog() != true)
                return;
            if (removalDialog.FirstRadioButton.IsChecked == true)
            {
                foreach (SharedParameterInfo p in Parameters)
                {
                    p.Update = UpdateStates.Existing;
                }
            }
            else
            {
                Parameters.Clear();
                FilteredParameters.Clear();
                ExportEnabled = false;
                PubVars.Groups.Clear();
                if (StatusLabel is not null) StatusLabel.Text = "";
            }
        }

        /// <summary>
        /// Applies the stored prefix and suffix to every highlighted entry in Parameters, but only
        /// after the Modify dialog confirms. _modifyInfo is handed to the dialog, and its Prefix,
        /// Suffix and Reset values are read back afterwards.
        /// </summary>
        private void RenameSpecifiedParameters()
        {
            if (Parameters is null || !Parameters.Any(c => c.IsHighlighted))
            {
                MessageBox.Show(GetView(), L10n.Tr("پارامتری انتخاب نشده است."));
                return;
            }

            Modify modify = new Modify(_modifyInfo);
            modify.Owner = GetView();
            if (modify.ShowDialog() == true)
            {
                var selectedParameters = Parameters.Where(c => c.IsHighlighted);
                foreach (var param in selectedParameters)
                {
                    // An existing copy of the prefix is stripped first so it doesn't pile up: with
                    // prefix "A_" and suffix "_x", "A_Wall" becomes "Wall" and then "A_Wall_x".
                    // When Reset is set, stripping by the prefix's length happens whether or not
                    // the name starts with the prefix.
                    if (!string.IsNullOrEmpty(_modifyInfo.Prefix) && param.ParameterName.Length >= _modifyInfo.Prefix.Length && (param.ParameterName.StartsWith(_modifyInfo.Prefix) || _modifyInfo.Reset))
                    {
                        param.ParameterName = param.ParameterName.Substring(_modifyInfo.Prefix.Length);
                    }

                    param.ParameterName = _modifyInfo.Prefix + param.ParameterName + _modifyInfo.Suffix;
                }
            }
            else
            {
                // Cancelling discards the stored options, so the next dialog opens with defaults.
                _modifyInfo = new ModifyInfo();
            }
        }

        #endregion Rename&ClearCommand

        public ICommand ClearSearchCommand
        {
            get
            {
                // Clearing the text through the setter also triggers Search, which restores the
                // full list.
                return new DelegateCommand(() => { if (!string.IsNullOrEmpty(SearchText)) SearchText = string.Empty; });
            }
        }

        public ICommand SearchCommand => new DelegateCommand(Search);

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText == value) return;
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
                // Typing does not filter; only SearchCommand does. The exception is a box that
                // becomes empty, which restores the full list at once.
                if (string.IsNullOrEmpty(SearchText)) Search();
            }
        }

        /// <summary>
        /// Rebuilds FilteredParameters as a new collection taken from Parameters: either all
        /// entries, or those whose name contains the text using case-sensitive ordinal
        /// string.Contains. The comparison with _lastSearchText skips the rebuild when the query is
        /// unchanged, so searching "Wall" twice rebuilds only once.
        /// </summary>
        public void Search()
        {
            if (string.IsNullOrEmpty(SearchText) && string.IsNullOrEmpty(_lastSearchText)) return;
            else
            {
                if (string.Equals(_lastSearchText, SearchText)) return;
            }


            if (Parameters is null) return;
            // A null filtered view is rebuilt in full, even when search text is present, and that
            // text is still recorded as the last query.
            if (string.IsNullOrEmpty(SearchText) || FilteredParameters == null)
            {
                FilteredParameters = new ObservableCollection<SharedParameterInfo>(Parameters);
                _lastSearchText = SearchText;
            }
            else
            {
                FilteredParameters = new ObservableCollection<SharedParameterInfo>(Parameters.Where(row => row.ParameterName.Contains(SearchText)));
                _lastSearchText = SearchText;

            }
        }

        public TextBlock StatusLabel { get => _statusLabel; set => _statusLabel = value; }

        public bool SharedParameterFileLoaded
        {
            get => _sharedParameterFileLoaded;
            set
            {
                if (_sharedParameterFileLoaded == value) return;
                _sharedParameterFileLoaded = value;
                OnPropertyChanged(() => SharedParameterFileLoaded);
            }
        }

        public CommandBase GroupSettingCommand => new DelegateCommand(GroupSetting);
        /// <summary>
        /// Set from the view's multi-selection. The bound methods below cast its items to
        /// SharedParameterInfo.
        /// </summary>
        public IList SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                OnPropertyChanged(() => SelectedItems);
            }
        }



        public bool HideWhenNoValueColumn => true;


        /// <summary>
        /// Replacing the master list also replaces the filtered view with an unfiltered copy, so
        /// any active filter is dropped. The setter raises no change notification for Parameters
        /// itself.
        /// </summary>
        public ObservableCollection<SharedParameterInfo> Parameters
        {
            get => _parameters;
            set
            {
                if (_parameters == value) return;
                _parameters = value;
                FilteredParameters = new ObservableCollection<SharedParameterInfo>(_parameters);
                _lastSearchText = null;
            }
        }

        public ObservableCollection<SharedParameterInfo> FilteredParameters
        {
            get => _filteredParameters;
            set
            {
                if (_filteredParameters == value) return;
                _filteredParameters = value;
                OnPropertyChanged(() => FilteredParameters);
            }
        }


        /// <summary>
        /// Index 0 in the combo means modifiable; any other index clears the flag on every selected
        /// entry.
        /// </summary>
        [BindableMethod("UserModifiableChanged")]
        public void UserModifiableChanged(object sender)
        {
            if (!(sender is ComboBox comboBox)) return;
            foreach (SharedParameterInfo p in SelectedItems)
            {
                p.IsUserModifiable = comboBox.SelectedIndex == 0;
            }
        }

        /// <summary>
        /// Finds the group in PubVars.Groups by the selected name string. If the selection is not a
        /// string or no group matches, every selected entry gets null.
        /// </summary>
        [BindableMethod("SharedGroupChanged")]
        public void SharedGroupChanged(object sender)
        {
            if (!(sender is ComboBox comboBox)) return;
            DefinitionGroupInfo dfg = PubVars.Groups.FirstOrDefault(g => comboBox.SelectedItem as string is not null && g.Name.Equals(comboBox.SelectedItem as string));
            foreach (SharedParameterInfo p in SelectedItems)
            {
                p.SharedParameterGroup = dfg;
            }
        }

        /// <summary>
        /// Sets the chosen type on all selected entries by matching its ToString text against
        /// ParameterTypeInfo.AllValuesArray, which gives null if nothing matches. If any selected
        /// entry is not APPLICABLE, it then opens the category picker.
        /// </summary>
        [BindableMethod("ParameterTypeChanged")]
        public void ParameterTypeChanged(object sender)
        {
            if (!(sender is ComboBox comboBox)) return;

            ParameterTypeInfo parameterType = ParameterTypeInfo.AllValuesArray.FirstOrDefault(c => c.ToString() == comboBox.SelectedItem.ToString());

            foreach (SharedParameterInfo param in SelectedItems)
            {
                param.ParameterType = parameterType;
            }

            var categoriesExceptApplicable = SelectedItems.Cast<SharedParameterInfo>().Where(sp => sp.ParameterType != ParameterTypeInfo.APPLICABLE);
            if (categoriesExceptApplicable.Any())
            {
                FamilyTypeCategoriesWindow win = new FamilyTypeCategoriesWindow();
                bool? hasPassSelection = win.ShowDialog();

                // When the picker is not confirmed, categories are still filled from its
                // selection, but only for entries that had none. Confirming overwrites the
                // categories of every entry that is not APPLICABLE.
                if (hasPassSelection != true)
                {
                    foreach (SharedParameterInfo item in categoriesExceptApplicable)
                    {
                        if (item.BuiltInCategoriesTypes == null)
                        {
                            // Each picked item is reduced to its BuiltInCategory, whether it
                            // arrives as a BuiltInCategoryItem or as a Wrapper. The next line
                            // turns those into a new list of BuiltInCategoryItem objects.
                            item.BuiltInCategoriesTypes = win.SelectedItems.Select(a => (a is BuiltInCategoryItem i) ? i.Category : ((Utils.Wrapper<BuiltInCategory>)a).WrappedObject());
                            item.BuiltInCategoriesTypes = item.BuiltInCategoriesTypes.Select(p => p = new BuiltInCategoryItem(p)).ToList();

                        }
                    }
                }
                else
                {
                    foreach (SharedParameterInfo item in categoriesExceptApplicable)
                    {
                        item.BuiltInCategoriesTypes = win.SelectedItems.Select(a => (a is BuiltInCategoryItem i) ? i.Category : ((Utils.Wrapper<BuiltInCategory>)a).WrappedObject());
                        item.BuiltInCategoriesTypes = item.BuiltInCategoriesTypes.Select(p => p = new BuiltInCategoryItem(p)).ToList();
                    }
                }
            }
        }



        /// <summary>
        /// Opens the group settings dialog and, whatever its result, points every entry's Groups at
        /// the shared PubVars.Groups list. The filtered view normally holds the same objects as
        /// Parameters, so the second loop mostly reassigns the same entries.
        /// </summary>
        public void GroupSetting()
        {
            var g = new GroupsSetting();
            g.Owner = GetView();
            var dialogResult = g.ShowDialog();
            foreach (var p in Parameters)
            {
                p.Groups = PubVars.Groups;
            }

            foreach (var p in FilteredParameters)
            {
                p.Groups = PubVars.Groups;
            }
        }



        /// <summary>
        /// Index 0 means visible; any other index hides every selected entry.
        /// </summary>
        [BindableMethod("VisibilityChanged")]
        public void VisibilityChanged(object sender)
        {
            if (!(sender is ComboBox comboBox)) return;
            foreach (SharedParameterInfo p in SelectedItems)
            {
                p.VisibleInUI = comboBox.SelectedIndex == 0;
            }
        }

        /// <summary>
        /// Index 0 sets the flag; any other index clears it on every selected entry.
        /// </summary>
        [BindableMethod("HideWhenNoValueChanged")]
        public void HideWhenNoValueChanged(object sender)
        {
            if (!(sender is ComboBox comboBox)) return;
            foreach (SharedParameterInfo p in SelectedItems)
            {
                p.HideWhenNoValue = comboBox.SelectedIndex == 0;
            }
        }



        #region OpenSP

        /// <summary>
        /// Loads entries from a shared parameter file chosen through the exporter. If the current
        /// list is non-empty, the user chooses merge or replace, and cancelling that choice aborts.
        /// Replace, which is also used when the list is empty or null, assigns a new Parameters and
        /// so resets the filtered view.
        /// </summary>
        [BindableMethod("OpenSp")]
        public void OpenSp()
        {
            bool canceled = false;
            List<SharedParameterInfo> sharedParameterInfos = new MacroExcelExporter(App.CurrentApplication, App.Logger).ImportFromSharedParameterFile(GetView(), ref canceled);

            if (canceled || sharedParameterInfos == null) return;
            var mergeDialog = new RadioButtonWindow(ParaManagerWindow.Instance, L10n.Tr("ادغام پایگاه داده"), L10n.Tr("جایگزینی پایگاه داده"), false).SetButtonWidth(400);
            mergeDialog.Owner = GetView();
            mergeDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (Parameters != null)
            {
                if (Parameters.Count >= 1)
                    if (mergeDialog.ShowDialog() != true)
                        return;
            }

            if (Parameters != null && Parameters.Count >= 1 && mergeDialog.FirstRadioButton.IsChecked == true)
            {
                sharedParameterInfos.ForEach(MergeSharedParameter);
            }
            else
            {
                Parameters = new ObservableCollection<SharedParameterInfo>(sharedParameterInfos);
            }

            ExportEnabled = true;
            UpdateStatusSharedTab();
        }

        /// <summary>
        /// Names are compared exactly, and a loaded entry whose name is already present is dropped,
        /// keeping the current definition. Added entries go straight into the filtered view too,
        /// regardless of the search text.
        /// </summary>
        private void MergeSharedParameter(SharedParameterInfo spInfo)
        {
            if (!Parameters.Any(c => c.ParameterName == spInfo.ParameterName))
            {
                Parameters.Add(spInfo);
                FilteredParameters.Add(spInfo);
            }
        }
        #endregion



        /// <summary>
        /// With more than one row selected, copies the IsHighlighted state of the clicked row to
        /// every selected row, so one click checks or unchecks the whole selection. A sender that
        /// is not a checkbox bound to an entry clears the flag on all of them.
        /// </summary>
        [BindableMethod("ParameterChecked")]
        public void ParameterChecked(object sender)
        {
            if (FilteredParameters is null) return;
            if (FilteredParameters.Count < 1) return;

            if (SelectedItems is not null)
            {
                if (SelectedItems.Count > 1)
                {
                    var p = (sender as CheckBox)?.DataContext as SharedParameterInfo;

                    foreach (var param in SelectedItems.Cast<SharedParameterInfo>().ToList())
                    {
                        param.IsHighlighted = p is not null && p.IsHighlighted;
                    }
                }
            }
        }




        #region AddParameterCommand

        /// <summary>
        /// Creates a new entry marked ToCreate, with a fresh GUID and the first shared group. When
        /// the list is empty, PubVars.Groups is first reset to one default group, so a first entry
        /// gets that group.
        /// </summary>
        [BindableMethod("AddParameterCommand")]
        public void AddParameterCommand()
        {
            if (Parameters.Count == 0)
            {
                PubVars.Groups = new List<DefinitionGroupInfo> { new DefinitionGroupInfo() { Name = GroupName.NameOfSharedParameterDefaultGroup } };
            }

            var sharedParameterInfo = new SharedParameterInfo();
            sharedParameterInfo.Update = (UpdateStates.ToCreate);
            sharedParameterInfo.CustomGUID = Guid.NewGuid().ToString();
            sharedParameterInfo.SharedParameterGroup = PubVars.Groups.FirstOrDefault();

            int j = 1;
            // With IsFirst false, the name is the base name plus " 001", moving up past names
            // already in use.
            DuplicateSharedParameter(sharedParameterInfo, j, DefaultNames.NEW_PARAM, false);
            _onAddNewParameter?.Invoke(sharedParameterInfo);
            // Runs after naming, so both the callback and this call see the final name and an
            // entry that is already in both lists.
            sp_edit.SharedParameterEditorViewModel.mainUIMgrSP.AddSP(sharedParameterInfo);
            ExportEnabled = true;

        }
        #endregion

        /// <summary>
        /// Sets IsHighlighted on visible entries only. Entries hidden by the search keep their
        /// flag, yet Export still writes every highlighted entry in Parameters.
        /// </summary>
        public void AllParameterChecked(bool IsAllChecked)
        {
            if (FilteredParameters is null) return;
            if (FilteredParameters.Count < 1) return;

            foreach (var p in FilteredParameters)
            {
                p.IsHighlighted = IsAllChecked;
            }
        }

        /// <summary>
        /// Writes highlighted entries from the full list, hidden or not, through the exporter, and
        /// marks them Existing only when the file export reports success. It refuses when any entry has
        /// no type, or when PubVars.Groups holds groups equal by Equals. In that case each
        /// clashing set is shown once as a line such as "A &lt;-&gt; B".
        /// </summary>
        public void Export()
        {
            if (Parameters is null)
            {
                MessageBox.Show(GetView(), L10n.Tr("داده‌ای برای جایگزینی وجود ندارد."));
                return;
            }
            var listSPs = Parameters.OfType<SharedParameterInfo>().Where(c => c.IsHighlighted).ToList();
            if (listSPs.Count > 0)
            {
                if (listSPs.Any(sp => sp.Type == null))
                {
                    MessageBox.Show(GetView(), L10n.Tr("نوع پارامتر اشتراکی مشخص نشده است."));
                }
                else
                {
                    var text = "";
                    var hasIssue = false;
                    var usedGroupName = new List<string>();
                    foreach (var group in PubVars.Groups)
                    {
                        // For each group, collects every group equal to it. usedGroupName stops
                        // the same set from being reported again when the loop reaches its other
                        // members. With groups A, B and C where A equals B, the pass for A adds "A
                        // <-> B" and the pass for B is skipped.
                        var collection = PubVars.Groups.Where(g => g.Equals(group)).ToList();
                        if (collection.Count <= 1) continue;

                        var names = collection.Select((p => p.Name)).ToList();
                        if (usedGroupName.Any(ug => names.Contains(ug))) continue;

                        usedGroupName.AddRange(names);
                        text += "\n";
                        text += string.Join(" <-> ", names);
                        hasIssue = true;
                    }

                    if (hasIssue)
                    {
                        MessageBox.Show(GetView(), text);
                    }
                    else
                    {
                        if (new MacroExcelExporter(App.CurrentApplication, App.Logger).ExportToShareFile(listSPs, GetView()))
                        {
                            foreach (var sp in listSPs)
                            {
                                sp.Update = UpdateStates.Existing;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(GetView(), L10n.Tr("پارامتری برای جایگزینی وجود ندارد."));
            }
        }

        /// <summary>
        /// Clears the label, then shows the filtered count when the master list is non-empty, or a
        /// zero count when the list is null. An empty list leaves the label blank.
        /// </summary>
        public void UpdateStatusSharedTab()
        {
            if (_statusLabel is not null) _statusLabel.Text = "";
            if (Parameters is not null)
            {
                if (Parameters.Count > 0)
                {
                    if (_statusLabel is not null) _statusLabel.Text = string.Format(LangKeys.NbEntriesFromSPSelected, FilteredParameters.Count);
                }
            }
            else
            {
                if (_statusLabel is not null) _statusLabel.Text = string.Format(LangKeys.NbEntriesFromSPSelected, 0);
            }
        }
    }
}
