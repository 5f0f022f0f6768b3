/*
 * Manages the parameter rules of the workset tab: it creates, duplicates, deletes, saves and loads
 * them, and keeps the rule editor's combo boxes in step with the rule being edited. Rules live in
 * RuleItemsSource, whose default view is filtered by MatchesRuleFilter. They are written and read
 * as a MyRules XML document, and the path last used is kept in FamilyReviserSettings so
 * PopulateRules can reopen it quietly at start-up. Selecting a rule sets CurrentRule, builds the
 * rule category combo once, checks its categories and then selects the matching entries in
 * categoryComboBox and operatorComboBox, in that order. Handlers that change rule state end by
 * refreshing a collection view and calling SetStatus.
 */
using Support;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ComboBoxControl;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.UIBehaviours.Extensions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Xml.Serialization;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public partial class WorkSetViewModel
    {
        #region Private Flow Methods

        /// <summary>
        /// Runs at the end of InitializeParameters. The stored file is reopened only when a path is
        /// set and the file still exists. It loads with isUserLoad false, so an empty file clears
        /// the stored path instead of raising an alert. The status text is recomputed in every
        /// case.
        /// </summary>
        public void PopulateRules()
        {
            if (string.IsNullOrEmpty(AutoRemember.Instance.FilePath) == false)
            {
                if (File.Exists(AutoRemember.Instance.FilePath))
                {
                    OpenRules(AutoRemember.Instance.FilePath, isUserLoad: false);
                }
            }

            SetStatus();
        }

        /// <summary>
        /// RulesCommonParam is rebuilt from CommonParametersForRules on every call. The combo entry
        /// matching rule.FirstParameter is then selected, and after that the condition list and
        /// the second parameter are filled.
        /// </summary>
        private void PopulateRulesCommonParam(Rule rule)
        {
            RulesCommonParam = new ObservableCollection<CommonParameter>(CommonParametersForRules);

            CommonParameter commonParameter = rule.FirstParameter;
            string filtername = commonParameter == null ? String.Empty : commonParameter.Name;

            if (string.IsNullOrEmpty(filtername) == false)
            {
                // Counts combo items up to the first one equal in Name, StorageType and
                // BuiltInParameter. For example, with items [Custom, Mark(String), Mark(Integer)]
                // and a rule on Mark(Integer): Custom gives index 1, Mark(String) matches by name
                // but not type and gives 2, and Mark(Integer) breaks the loop, so SelectedIndex is
                // 2.
                int index = 0;
                foreach (CommonParameter param in _userControl.categoryComboBox.Items)
                {
                    if (string.Equals(param.Name, rule.FirstParameter.Name))
                    {
                        if (param.StorageType == rule.FirstParameter.StorageType &&
                            param.BuiltInParameter == rule.FirstParameter.BuiltInParameter)
                            break;
                        else //Parameter name is matched but paramter is not matched therefore
                            index++; //increment the index
                    }
                    else
                        index++;
                }

                _userControl.categoryComboBox.SelectedIndex = index;
            }
            else
            {
                // A rule with no parameter, or one whose FilterName is empty, selects the first
                // entry.
                _userControl.categoryComboBox.SelectedIndex = 0;
            }

            // Errors while filling the condition list and the second parameter are logged and
            // swallowed, so the first parameter's selection stays in place.
            try { PopulateCurrentSelectedRuleCommonParam(rule); }
            catch (Exception e)
            {
                LogHelper.Logger.Error(e);
            }
        }

        /// <summary>
        /// Populate common paraetr dropdown of default selected rule
        /// </summary>
        /// <param name="rule"></param>
        private void PopulateCurrentSelectedRuleCommonParam(Rule rule)
        {
            // The condition choices come from the rule itself, so each rule can offer its own list
            // of operators.
            RulesContains = new ObservableCollection<string>(rule.Evaluations);
            SetCurrentSelectedRuleParam(rule);
        }
        /// <summary>
        /// Uses the same name, storage-type and built-in-parameter search as
        /// PopulateRulesCommonParam, but for AndCommonParameter against operatorComboBox.
        /// </summary>
        private void SetCurrentSelectedRuleParam(Rule rule)
        {
            CommonParameter commonParameter = rule.SecondParameter;
            string filtername = commonParameter == null ? String.Empty : commonParameter.Name;

            if (string.IsNullOrEmpty(filtername) == false)
            {
                int index = 0;

                foreach (CommonParameter param in _userControl.operatorComboBox.Items)
                {
                    if (string.Equals(param.Name, rule.SecondParameter.Name))
                    {
                        if (param.StorageType == rule.SecondParameter.StorageType &&
                            param.BuiltInParameter == rule.SecondParameter.BuiltInParameter)
                            break;
                        else //Parameter name is matched but paramter is not matched therefore
                            index++; //increment the index
                    }
                    else
                        index++;
                }

                _userControl.operatorComboBox.SelectedIndex = index;
            }
            else
            {
                _userControl.operatorComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Copies rule.SelectedCategories onto the check-boxes of the rule category combo, then selects the
        /// rule's parameters. The categories must be set before PopulateRulesCommonParam runs,
        /// because of this call order.
        /// </summary>
        private void CheckRuleCategories(Rule rule)
        {
            // The all-categories marker checks every item, including the first one.
            if (rule.SelectedCategories.Contains(LangDictFR.AllCategories))
            {
                foreach (IComboxItemModel item in ComboBoxModelRuleCategory.Items)
                    item.IsChecked = true;
            }
            else
            {
                // Each item is cleared first and then checked on the first rule category that
                // TextMatcher.Matches pairs with its name, so categories from a previous rule
                // never stay checked.
                foreach (IComboxItemModel item in ComboBoxModelRuleCategory.Items)
                {
                    item.IsChecked = false;
                    foreach (string categoryName in rule.SelectedCategories)
                    {
                        if (string.Equals(categoryName, item.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            item.IsChecked = true;
                            break;
                        }
                    }
                }
            }

            PopulateRulesCommonParam(rule);
        }

        /// <summary>
        /// This is the filter for the rule grid, and it hides anything that is not a Rule.
        /// HideUncheckedCatsChecked hides unchecked rules, whatever its name suggests. A non-empty
        /// search text then keeps only the rules whose name TextMatcher.Contains accepts.
        /// </summary>
        internal bool MatchesRuleFilter(object item)
        {
            Rule rule = item as Rule;
            if (rule == null)
                return false;

            bool result = HideUncheckedCatsChecked ? rule.IsChecked : true;

            if (result && string.IsNullOrEmpty(TextSearchRules) == false)
                result = rule.Name.IndexOf(TextSearchRules, StringComparison.OrdinalIgnoreCase) >= 0;

            return result;
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// Stores the chosen first parameter in CurrentRule. For the "(Custom)" entry, when it is
        /// numeric and the current condition parses as Contains, it resets the view model's
        /// SelectedIndex property (the first condition's combo), not combobox.SelectedIndex.
        /// </summary>
        [BindableMethod("RulesCommonParamChanged")]
        public virtual void RulesCommonParamChanged(ComboBox combobox)
        {
            if (combobox.SelectedItem == null) return;

            CurrentRule.FirstParameter = (CommonParameter)combobox.SelectedItem;

            string custom = "(" + LangDictFR.Custom + ")";
            if (CurrentRule.FirstParameter.Name == custom)
            {
                if (CurrentRule.FirstParameter.IsNumber())
                {
                    if (RuleConditions.Parse(CurrentRule.FirstParameterEvaluation) == FRLogicalConditions.Contains)
                    {
                        SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// A Contains condition is not accepted for a numeric parameter. The user gets a warning
        /// and the condition combo goes back to its first entry. It returns early when nothing is
        /// selected or the rule has no parameter.
        /// </summary>
        [BindableMethod("RulesContainChanged")]
        public virtual void RulesContainChanged(ComboBox combobox)
        {
            if (combobox.SelectedItem == null || CurrentRule?.FirstParameter == null) return;

            if (CurrentRule.FirstParameter.IsNumber() &&
                RuleConditions.Parse(CurrentRule.FirstParameterEvaluation) == FRLogicalConditions.Contains)
            {
                MessageBoxResult result = FamilyReviserModeless.MessageBoxShow($"{CurrentRule.FirstParameterEvaluation} {LangDictFR.NotValidCompareMsg}",
                    "Invalid comparison", MessageBoxButton.OK, MessageBoxImage.Warning);
                combobox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Works like RulesCommonParamChanged for the second parameter. Here the passed combobox
        /// itself is reset to index 0.
        /// </summary>
        [BindableMethod("RulesAndCommonParamChanged")]
        public virtual void RulesAndCommonParamChanged(ComboBox combobox)
        {
            if (combobox.SelectedItem == null) return;

            CurrentRule.SecondParameter = (CommonParameter)combobox.SelectedItem;

            string custom = "(" + LangDictFR.Custom + ")";
            if (CurrentRule.SecondParameter.Name == custom)
            {
                if (CurrentRule.SecondParameter.IsNumber())
                {
                    if (RuleConditions.Parse(CurrentRule.SecondParameterEvaluation) == FRLogicalConditions.Contains)
                    {
                        combobox.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Works like RulesContainChanged for the second condition: a numeric AndCommonParameter
        /// with a Contains AndCondition warns and resets the combo.
        /// </summary>
        [BindableMethod("RulesAndContainsChanged")]
        public virtual void RulesAndContainsChanged(ComboBox combobox)
        {
            if (combobox.SelectedItem == null || CurrentRule?.SecondParameter == null) return;
            if (CurrentRule.SecondParameter.IsNumber() &&
                RuleConditions.Parse(CurrentRule.SecondParameterEvaluation) == FRLogicalConditions.Contains)
            {
                MessageBoxResult result = FamilyReviserModeless.MessageBoxShow($"{CurrentRule.SecondParameterEvaluation} {LangDictFR.NotValidCompareMsg}",
                    "Invalid comparison", MessageBoxButton.OK, MessageBoxImage.Warning);
                combobox.SelectedIndex = 0;
            }
        }
        #endregion

        #region Rule Management Event Methods

        /// <summary>
        /// Event for add or creates new rule
        /// </summary>
        public void AddNewRule()
        {
            // A new rule takes the first free name among the existing names. It starts unchecked,
            // so it does not filter the workset list until the user checks it, and it applies to
            // all categories. It is then selected.
            Rule newrule = new Rule(true);

            newrule.Name = Rule.NextAvailableName(RuleItemsSource.Select(rule => rule.Name).ToList());

            newrule.IsChecked = false;
            newrule.SelectedCategories.Add(LangDictFR.AllCategories);

            RuleItemsSource.Add(newrule);

            this.SelectedRule = newrule;

            // Assigning Filter again makes the default view re-run MatchesRuleFilter over the
            // grown collection.
            CollectionViewSource.GetDefaultView(RuleItemsSource).Filter = new Predicate<object>(MatchesRuleFilter);
        }

        /// <summary>
        /// Event for save rules into folder (Provided level of save to user)
        /// </summary>
        [BindableMethod("SaveNewRuleCommand")]
        public void SaveNewRuleCommand()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "FamilyReviser-Rules.xml";
            dialog.AddExtension = true;
            dialog.Filter = "Xml File | *.xml";
            bool? result = dialog.ShowDialog();

            if (true.Equals(result))
            {
                try
                {
                    string selectPath = dialog.FileName;

                    // The path goes into settings only after the file is written, so a failed save
                    // keeps the previous path. Write errors appear in a warning box and are not
                    // rethrown.
                    SavePath(selectPath);
                    AutoRemember.Instance.FilePath = dialog.FileName; // Save last path in settings
                    FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgRulesWereSaved, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    MessageBoxResult result1 = FamilyReviserModeless.MessageBoxShow(ex.Message, LangDictFR.ProblemSavingRules, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }
        }


        /// <summary>
        /// save rule config into directory
        /// </summary>
        /// <param name="selectPath">directory to save file</param>
        private void SavePath(string selectPath)
        {
            // Every rule in RuleItemsSource is written, including those hidden or unchecked.
            // Version 1 marks real content, and OpenRules treats Version 0 as empty. An existing
            // file is deleted before the new one is written.
            MyRules rules = new MyRules();

            rules.Rules = RuleItemsSource.ToList();
            rules.Version = 1;

            if (File.Exists(selectPath))
                File.Delete(selectPath); //overwirte data 

            XmlSerializer serializer = new XmlSerializer(typeof(MyRules));

            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding the
            // xsi and xsd declarations to the root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            using (TextWriter writer = new StreamWriter(selectPath))
            {
                serializer.Serialize(writer, rules, ns);
                writer.Close();
            }
        }

        /// <summary>
        /// Event for open FR config file and loads into rule tab
        /// </summary>
        public void OpenNewRule()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Xml File | *.xml";
            bool? result = dialog.ShowDialog();

            if (true.Equals(result))
            {
                try
                {
                    string selectPath = dialog.FileName;

                    // Problems inside OpenRules are handled there. Anything thrown past it ends up
                    // in this error dialog.
                    OpenRules(selectPath, true);
                }
                catch (Exception ex)
                {
                    var b = FamilyReviserModeless.MessageBoxShow(ex.Message, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
        }

        /// <summary>
        /// Loads rule
        /// </summary>
        /// <param name="path"></param>
        private void OpenRules(string path, bool isUserLoad)
        {
            // Starts from a default MyRules, so a missing file falls through as Version 0, the
            // same as an empty one. DTD processing is prohibited and the resolver is null, so the
            // XML cannot pull in external entities. A failed read logs, alerts the user and
            // returns with the current rules untouched.
            MyRules rules = new MyRules();

            try
            {
                if (File.Exists(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(MyRules));
                    using (StreamReader sasr = new StreamReader(path))
                    using (XmlReader reader = XmlReader.Create(sasr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        rules = (MyRules)serializer.Deserialize(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
                FamilyReviserModeless.MessageBoxShow(LangDictFR.ErrorOccuredWhileReading, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Version 0 means nothing was loaded. A user load shows an alert. A start-up load
            // clears the stored path, so the same file is not tried again next time.
            if (rules.Version == 0)
            {
                if (isUserLoad)
                {
                    FamilyReviserModeless.MessageBoxShow(LangDictFR.PleaseSaveNewTemplateMsg, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    AutoRemember.Instance.FilePath = string.Empty;
                }
            }
            else
            {
                // RulesCommonParam has to exist because its first entry is the fallback below.
                // First() requires at least one parameter to be present.
                if (this.RulesCommonParam == null)
                    RulesCommonParam = new ObservableCollection<CommonParameter>(CommonParametersForRules);

                // Each stored parameter is replaced by the live CommonParametersForRules object
                // with the same Name, so the rules refer to the same instances the combo boxes
                // list. Names that are not found fall back to the first entry.
                foreach (var rule in rules.Rules)
                {
                    CommonParameter commonParameter = CommonParametersForRules.FirstOrDefault(eR => eR.Name == rule.FirstParameter.Name);
                    if (commonParameter == null)
                        commonParameter = RulesCommonParam.First();
                    rule.FirstParameter = commonParameter;

                    CommonParameter andCommonParameter = CommonParametersForRules.FirstOrDefault(eR => eR.Name == rule.SecondParameter.Name);
                    if (andCommonParameter == null)
                        andCommonParameter = RulesCommonParam.First();
                    rule.SecondParameter = andCommonParameter;
                }
                // The loaded path is remembered and the editor's CurrentRule is dropped. The old
                // collection is cleared and replaced with a new one, whose setter raises
                // PropertyChanged so the grid rebinds, and the filter is attached to the new view.
                AutoRemember.Instance.FilePath = path; // Save last path in settings
                CurrentRule = null;
                RuleItemsSource.Clear();
                RuleItemsSource = null;
                RuleItemsSource = new ObservableCollection<Rule>(rules.Rules); // Refresh UI, avoid user to re-open needed.
                CollectionViewSource.GetDefaultView(RuleItemsSource).Filter = new Predicate<object>(MatchesRuleFilter);

                // Selects the first loaded rule and re-filters the workset list, so checked rules
                // from the file take effect right away.
                if (RuleItemsSource.Count() > 0)
                {
                    SelectedRule = RuleItemsSource.FirstOrDefault();
                    CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
                }
                SetStatus();
            }
        }

        /// <summary>
        /// Event for apply new generated rule
        /// </summary>
        public void ApplyNewRule()
        {
            // Refreshes the workset combo's items and then re-runs WorksetsTextFilter, so edits to
            // the rules show up in the list and the status counts.
            _userControl.worksetComboBox.Items.Refresh();
            CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
            SetStatus();
        }

        /// <summary>
        /// Event for duplicate existing rule
        /// </summary>
        [BindableMethod("DuplicateRule")]
        public void DuplicateRule()
        {
            // Each selected rule is copied with the Rule copy constructor. Its name is chosen
            // against the current list, which already holds copies made earlier in this loop, so
            // two copies of the same rule get different names. Copies are appended and not
            // selected.
            if (this.SelectedRules != null)
            {
                if (this.SelectedRules.Count > 0)
                {
                    foreach (Rule rule in this.SelectedRules)
                    {
                        Rule newRule = rule.GetClone();
                        newRule.Name = Rule.NextCopyName(RuleItemsSource.Select(item => item.Name).ToList(), newRule.Name);

                        RuleItemsSource.Add(newRule);
                    }
                }
            }
        }

        /// <summary>
        /// Event for delete rule
        /// </summary>
        [BindableMethod("DeleteRule")]
        public void DeleteRule()
        {
            if (this.SelectedRules != null)
            {
                if (this.SelectedRules.Count > 0)
                {
                    // Nothing is removed unless the user confirms. The result of Remove is
                    // ignored, so a rule that is not in the list is skipped silently.
                    if (FamilyReviserModeless.MessageBoxShow(LangDictFR.SureToRemoveRuleMsg, Parent?.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        foreach (Rule rule in this.SelectedRules)
                        {
                            bool bb = RuleItemsSource.Remove(rule);
                        }

                        CollectionViewSource.GetDefaultView(RuleItemsSource).Filter = new Predicate<object>(MatchesRuleFilter);
                        CollectionViewSource.GetDefaultView(RuleItemsSource).Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// CancelEdit is called twice so that a pending cell edit and then the row edit are both
        /// discarded before IsChecked is changed in code. Only the rule grid is refreshed here, not
        /// the workset list.
        /// </summary>
        public void RulesAllChecked(DataGrid dg)
        {
            try
            {
                if (RuleItemsSource != null)
                {
                    dg.CancelEdit();
                    dg.CancelEdit();
                    foreach (Rule rule in RuleItemsSource)
                        rule.IsChecked = true;
                    RefreshRules();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same as RulesAllChecked, but it unchecks every rule.
        /// </summary>
        public virtual void RulesAllUnChecked(DataGrid dg)
        {
            try
            {
                if (RuleItemsSource != null)
                {
                    dg.CancelEdit();
                    dg.CancelEdit();
                    foreach (Rule rule in RuleItemsSource)
                        rule.IsChecked = false;
                    RefreshRules();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Checking or unchecking rules changes which family types pass WorksetsTextFilter, so the
        /// workset view is re-filtered.
        /// </summary>
        [BindableMethod("OnRuleSelectionChanged")]
        public void OnRuleSelectionChanged()
        {
            CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
            SetStatus();
        }

        [BindableMethod("RefreshRules")]
        public void RefreshRules()
        {
            // The guard covers the moment in OpenRules when RuleItemsSource is briefly null.
            if (RuleItemsSource == null) return;

            CollectionViewSource.GetDefaultView(RuleItemsSource).Refresh();
            SetStatus();
        }

        [BindableMethod("TextSearchRulesTextChanged")]
        public void TextSearchRulesTextChanged()
        {
            if (RuleItemsSource == null) return;

            CollectionViewSource.GetDefaultView(RuleItemsSource).Refresh();
            SetStatus();
        }

        /// <summary>
        /// Sets every family type's ParameterValue to the display value of the chosen built-in
        /// parameter, or to an empty string when its type element lacks that parameter. Any
        /// failure, such as no selection, is logged and leaves the values partly updated. The grid
        /// is refreshed in every case.
        /// </summary>
        [BindableMethod("CommonParamComboSelectionChanged")]
        public virtual void CommonParamComboSelectionChanged(ComboBox cmbCommonParam, DataGrid dg)
        {
            try
            {
                CommonParameter commonParameter = (CommonParameter)cmbCommonParam.SelectedValue;
                foreach (FamilyTypeInfo familyType in WorksetListOfFamilyTypeInfo)
                {
                    ElementId typeId = new ElementId(familyType.ElementID);
                    Parameter parameter = _document.GetElement(typeId).get_Parameter(commonParameter.BuiltInParameter);
                    if (parameter != null)
                    {
                        ParameterValue value = _documentInfoViewModel.GetRevitParameterValue(_document, parameter);
                        familyType.CommonParameter = value.Value;
                    }
                    else
                    {
                        familyType.CommonParameter = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }

            dg.Items.Refresh();
        }

        /// <summary>
        /// The rule editor stays disabled until a rule is selected. The rule category combo is
        /// built only once, from the family types present at that moment, so later reloads of the
        /// types do not rebuild it.
        /// </summary>
        [BindableMethod("RuleSelectionChanged")]
        public virtual void RuleSelectionChanged(DataGrid dg)
        {
            EnableGrid = false;
            if (SelectedRule != null)
            {
                EnableGrid = true;
                CurrentRule = SelectedRule;
                if (ComboBoxModelRuleCategory == null)
                {
                    ComboBoxModelRuleCategory = new ComboBoxViewModel();
                    ComboBoxModelRuleCategory.CheckboxClicked += new ComboBoxViewModel.CheckboxClickHandler(OnRuleCategoryClick);
                    ComboBoxModelRuleCategory.Items = CategoryInfo.GetCategoryList(WorksetListOfFamilyTypeInfo, true).Cast<IComboxItemModel>().ToList();
                }
                CheckRuleCategories(CurrentRule);
                ComboBoxModelRuleCategory.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// When the Name column is committed with empty text, the commit is cancelled and the edit
        /// is dropped twice, cell and then row, so the previous name returns. The editing element
        /// is assumed to be a TextBox.
        /// </summary>
        [BindableMethod("DatagridCellEditEnding")]
        public virtual void DatagridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            if (e.EditAction == DataGridEditAction.Commit)
            {
                DataGridBoundColumn column = e.Column as DataGridBoundColumn;
                if (column != null && column.Binding != null && string.Equals(column.SortMemberPath, "Name"))
                {
                    if (string.IsNullOrEmpty(((TextBox)e.EditingElement).Text))
                    {
                        FamilyReviserModeless.MessageBoxShow(LangDictFR.RuleNameCannotEmptyMsg, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        e.Cancel = true;
                        dataGrid.CancelEdit();
                        dataGrid.CancelEdit();
                    }
                }
            }
        }

        #endregion
    }
}
