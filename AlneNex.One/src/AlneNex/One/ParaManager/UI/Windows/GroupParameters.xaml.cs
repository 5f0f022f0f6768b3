/*
 * Lets the user assign each parameter in a grid to a named group, either when exporting or when
 * importing. The constructor seeds the view model and, in export mode, matches shared parameters
 * to model shared parameters by name so each gets a group. Window_Loaded then builds the shared
 * _parameterGroups list, gives it to every parameter and to the group filter combo, and attaches
 * ParameterFilter to the grid. Creating or deleting a group rebuilds that list, refreshes the grid
 * view and writes the groups to XML. Closing writes every non-ReadOnly GroupInFamily group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using Support;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class GroupParameters : AlneNexWindow   
    {
        /// <summary>
        /// Typed as the base view model, but always holds the ExportParametersViewModel built in
        /// the constructor.
        /// </summary>
        private readonly ParameterSelectionViewModel _vm;
        /// <summary>
        /// Groups offered in the filter combo and to each parameter; it starts empty and stays
        /// empty when no parameters are passed in.
        /// </summary>
        private List<ParameterGroup> _parameterGroups = new List<ParameterGroup>();
        /// <summary>
        /// True selects import mode: the group-creation row is hidden, and default and model groups
        /// are not merged.
        /// </summary>
        private readonly bool _toImport;


        //constructor for ParaManager
        public GroupParameters(List<ParameterInfo> parameters, bool toImport = false)
        {
            InitializeComponent();
            var vm = new ExportParametersViewModel(this);
            // Import mode sets IsExport to false, so one flag drives both this window and the view
            // model.
            vm.IsExport = !toImport;
            _vm = vm;
            _toImport = toImport;

            // With an empty list there is no first parameter to read Groups from, so the group
            // list stays empty.
            if (parameters.Count > 0)
            {
                _vm.Parameters.AddRange(parameters);
                _parameterGroups = _vm.Parameters[0].ExportGroups;
            }

            DataContext = _vm;

            // Import mode collapses ContentGrid, which holds the group name box, the create button
            // and the group filter combo.
            if (toImport)
            {
                ImportButton.Content = AlneNex.One.LanguageDictionary.LangDictPM.Import;
                ContentGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Export mode only: each shared parameter is matched by name against the model's
                // shared parameters to find its group.
                var alreadyAdded = SelectModeltHelper.CommonInfo.GetShareModel(_vm.Document).ToList();
                var notGroupedParameters = new List<ParameterGroup>();
                foreach (var parameter in parameters)
                {
                    if (parameter.IsShared)
                    {
                        var alreadyAddedParameter = alreadyAdded
                            .FirstOrDefault(p => p.Name == parameter.Name);
                        // Shared parameters not present in the model keep whatever BaseDefine they
                        // already had.
                        if (alreadyAddedParameter is null)
                        {
                            continue;
                        }
                        var groupIn = parameter.ExportGroups
                            .FirstOrDefault(g => g.Name == alreadyAddedParameter.SharedParameterGroup);
                        // If the model's group name is not among the parameter's offered groups, a
                        // new Shared group of that name is created and assigned.
                        if (groupIn is null)
                        {
                            var newGroup = new ParameterGroup();
                            newGroup.SetName(alreadyAddedParameter.SharedParameterGroup);
                            newGroup.SetGType(DefinitionGroupInfoType.Shared);
                            parameter.BaseDefine = newGroup;
                            notGroupedParameters.Add(parameter.BaseDefine);
                        }
                        else
                        {
                            parameter.BaseDefine = groupIn;
                        }
                    }

                }
                // Newly created groups are appended to the first parameter's groups, sorted by
                // name, and offered to every parameter.
                if (notGroupedParameters.Count > 0 )
                {
                    var defalutGroupNames = parameters[0].ExportGroups;
                    defalutGroupNames.AddRange(notGroupedParameters);
                    defalutGroupNames = defalutGroupNames.OrderBy(a => a.Name).ToList();
                    foreach (var parameter in parameters)
                    {
                        parameter.AddGroup(defalutGroupNames);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts with ParameterInfo's own default comparison, so OrderBy throws during enumeration
        /// if that type is not comparable.
        /// </summary>
        public List<ParameterInfo> OrderedParameters => _vm.Parameters.OrderBy(o => o.Name).ToList();

        #region event handling
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Export mode merges default groups by name. For example, existing {A, B} and defaults
            // {B, C} add only C, and the result is then sorted.
            if (!_toImport)
            {
                var defaultGroups = SelectModeltHelper.CommonInfo.GetDefaultGroups();
                if (defaultGroups != null)
                {
                    _parameterGroups.AddRange(defaultGroups.Where(G => !_parameterGroups.Any(a => a.Name == G.Name)));
                    _parameterGroups = SelectModeltHelper.CommonInfo.GroupCollectionOrderByName(_parameterGroups);
                }
               
            }
            else
            {
                _parameterGroups = _parameterGroups.GroupCollectionOrderByName();
            }
            // Every parameter is offered the same group list, so its per-row combo shows all
            // groups.
            _vm.Parameters.ForEach(G => G.AddGroup(_parameterGroups));

            GroupComboBox.ItemsSource = _parameterGroups.Cast<CmbBase>().ToList();
            ParametersDataGrid.ItemsSource = _vm.Parameters;
            ParametersDataGrid.Items.Filter = ParameterFilter;
            // Index 0 means no group filter in ParameterFilter, which only narrows rows when the
            // index is above 0.
            GroupComboBox.SelectedIndex = 0;

            UpdateLabelInfo();
        }
        /// <summary>
        /// Grid filter: a row must first pass the view model's text and hide-checked search. Then,
        /// if a group other than the first is selected, its BaseDefine must have the same name as
        /// that group. Rows with no BaseDefine are hidden whenever a group filter is active.
        /// </summary>
        public bool ParameterFilter(object o)
        {
            var p = o as ParameterInfo;
            var a = _vm.FilterParamters(p, SearchTextBox.Text, HideCheckedCheckBox.IsChecked.GetValueOrDefault(), true);
            if (a == false) { return false; }

            if (GroupComboBox.SelectedIndex > 0)
            {
                a = false;
                if (p.BaseDefine is not null)
                {
                    // Compares groups by name, not by reference.
                    if (p.BaseDefine.Name == ((ParameterGroup)GroupComboBox.SelectedItem).Name) { a = true; }
                }
            }
            return a;
        }
        /// <summary>
        /// The filter reads the search text directly, so refreshing the default view re-runs
        /// ParameterFilter on every row.
        /// </summary>
        private void txtParametersSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ParametersDataGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ParametersDataGrid.ItemsSource).Refresh();
            }

        }

        private void CreateGroup_Click(object sender, RoutedEventArgs e)
        {
            // A blank name after PrepareParameterName does nothing, and a duplicate name shows a
            // message instead of adding a group.
            var newGroupName = GroupNameTextBox.Text.PrepareParameterName();
            if(newGroupName != "")
            {
                if (!_parameterGroups.Any(G => G.Name == newGroupName))
                {

                    var g = ParameterGroup.ParameterGroupInit();
                    g.SetName( newGroupName);
                    g.SetGType(DefinitionGroupInfoType.UserAdded);
                    _parameterGroups.Add(g);
                    _parameterGroups = _parameterGroups.GroupCollectionOrderByName();
                    GroupComboBox.ItemsSource = _parameterGroups.Cast<CmbBase>().ToList();
                    // Each parameter is then offered the GroupInFamily groups, and the grid view
                    // is refreshed so the filter sees the change.
                    UpdateParametersSharedGroup(_vm.Parameters);
                    CollectionViewSource.GetDefaultView(ParametersDataGrid.ItemsSource).Refresh();
                    // The group list is saved right after each creation.
                    _parameterGroups.WriteParameterGroupsXML();
                    GroupNameTextBox.Text = "";
                }
                else
                {
                    if (_parameterGroups.Any(G => G.Name == newGroupName))
                    {
                        AlertService.ShowNoSelectionMessage(AlneNex.One.LanguageDictionary.LangDictPM.GroupNameAlreadyExists);
                    }
                }
            }
            
        }

        /// <summary>
        /// Applies the header check box to every item in the full items source, including rows the
        /// filter hides.
        /// </summary>
        private void CheckAllBox_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox cb)
            {
                ParametersDataGrid.ItemsSource
                    .Cast<ParameterInfo>()
                    .ToList()
                    .ForEach(p => cb.UpdateParameter(p));
                UpdateLabelInfo();

            }
        }

        private void cmbExportGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cmb = sender as ComboBox;
            // Reacts only while this row's dropdown is open, so selections set by binding during
            // load or refresh are not passed to the other rows.
            if (cmb.IsDropDownOpen)
            {
                // With a single row there are no other rows to update.
                if (ParametersDataGrid.Items.Count > 1)
                {
                    ParametersDataGrid.Items
                        .Cast<ParameterInfo>()
                        .ToList()
                        .ForEach(p => cmb.UpdateSelected(p));
                }
            }
        }

        /// <summary>
        /// Unlike the header box, this iterates ParametersDataGrid.Items, which holds only the rows
        /// that pass the current filter.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox cb)
            {
                ParametersDataGrid.Items
                    .Cast<ParameterInfo>()
                    .ToList()
                    .ForEach(p => cb.UpdateParameter(p));
                UpdateLabelInfo();
            }
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Saves every GroupInFamily group except ReadOnly ones when the window closes.
            SelectModeltHelper.CommonInfo.GroupInFamily.Where(a => a.GroupType != DefinitionGroupInfoType.ReadOnly).ToList().WriteParameterGroupsXML();
        }

        private void cbhideCheckedParameters_Click(object sender, RoutedEventArgs e)
        {
            if (ParametersDataGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ParametersDataGrid.ItemsSource).Refresh();
            }
        }

        private void btnDeleteParameterGroup_Click(object sender, RoutedEventArgs e)
        {
            // The X button sits inside the group combo's item template, so its DataContext is the
            // group to delete.
            if ((sender as FrameworkElement).DataContext is not ParameterGroup selectedMember) return;

            // If the group is not in the list, Remove returns false and nothing else happens.
            if (_parameterGroups.Remove(selectedMember))
            {
                // Removing the group from GroupInFamily is best effort: failures are logged, and
                // the saved list and combos are still updated.
                try
                {
                    var designEsionGroup = SelectModeltHelper.CommonInfo.GroupInFamily
                        .FirstOrDefault(g => g.Name == selectedMember.Name);
                    if(designEsionGroup is not null)
                        SelectModeltHelper.CommonInfo.GroupInFamily.Remove(designEsionGroup);
                }
                catch (Exception ex)
                {
                    SessionState.LoggerInstance.LogError(ex);
                }

                _parameterGroups.WriteParameterGroupsXML();
                _parameterGroups = _parameterGroups.GroupCollectionOrderByName();
                // Only parameters whose group list contains the deleted group get the new list,
                // matched by Contains equality.
                _vm.Parameters.Where(p => p.ExportGroups.Contains(selectedMember)).ToList().ForEach(p => p.AddGroup(_parameterGroups));
                GroupComboBox.ItemsSource = _parameterGroups.Cast<CmbBase>().ToList();

                UpdateParametersSharedGroup(_vm.Parameters);
            }

        }
        private void cmbSelectParameterGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ParametersDataGrid.ItemsSource != null)
            {
                // SelectedItem is null while the items source is being replaced, and the refresh
                // is skipped then.
                if (GroupComboBox.SelectedItem != null)
                {
                    CollectionViewSource.GetDefaultView(ParametersDataGrid.ItemsSource).Refresh();
                }
            }



        }
        #endregion

        #region Branches

        /// <summary>
        /// Offers every given parameter the GroupInFamily groups rather than _parameterGroups.
        /// </summary>
        public void UpdateParametersSharedGroup(List<ParameterInfo> parameters)
        {
            parameters.ForEach(p => p.AddGroup(SelectModeltHelper.CommonInfo.GroupInFamily));
        }
        #endregion

        #region helpress
        /// <summary>
        /// For example, 10 parameters with 3 selected give "{Total} 10 | {Selectedd} 3".
        /// </summary>
        private void UpdateLabelInfo()
        {
            var allCount = _vm.Parameters.Count;
            var allCounts = allCount.ToString();
            var selectCount = _vm.Parameters.Count(p => p.Selected);
            var selectCounts = selectCount.ToString();

            var result = $"{AlneNex.One.LanDict.LanDictLang.Database.Total} {allCounts} | {AlneNex.One.LanguageDictionary.LangDictCommon.Selected} {selectCounts}";
            SummaryLabel.Content = result;

        }
        #endregion
    }
}
