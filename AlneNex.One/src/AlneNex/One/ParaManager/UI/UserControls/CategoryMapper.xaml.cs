/*
 * Drives a grid of model parameters where each row can be selected, renamed and given element
 * categories. Initialize binds the toolbar combos and the grid once and stores the view model that
 * every handler later reads, so it must run before any button, checkbox or grid event fires.
 * Category assignment goes through CategoriesWindow: a single parameter edits its own category
 * list, while several parameters are merged into one list of checked, unchecked or mixed entries
 * and the result is written back to each of them. Search text, the existing-parameters checkbox
 * and the type combo all end in RefreshGrid, which refreshes the collection views so that sorting
 * and filtering are applied again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.LanDict;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using Support;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class CategoryMapper
    {
        #region Fields

        /// <summary>
        /// Null until the first Initialize call, and that null check is what tells a first call
        /// from a later one.
        /// </summary>
        private ModelParameterModel viewModel;

        #endregion

        #region .CTor

        public CategoryMapper()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Only the first call binds anything and keeps its argument; later calls ignore the
        /// argument and just refresh the grid's view.
        /// </summary>
        public void Initialize(ModelParameterModel viewModel)
        {
            if (this.viewModel == null)
            {
                this.viewModel = viewModel;
                var commandsList = BatchAction.GetBatchActions();
                ExportImportComboBox.ItemsSource = commandsList.Cast<CmbBase>().ToList();

                ParamTypeComboBox.ItemsSource = viewModel.Bindings.Cast<CmbBase>().ToList();

                // Set before the grid is bound, so existing parameters are shown by default.
                ShowExistingCheckBox.IsChecked = true;

                ParametersGrid.ItemsSource = viewModel.Parameters;
            }
            else
            {
                // A failed refresh is logged and swallowed, so a later Initialize call never
                // throws to its caller.
                try
                {
                    CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();

                }
                catch (Exception e)
                {
                    SessionState.LoggerInstance.LogError(e);
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Only rows whose IsSelected flag is set count, which is not the same as the rows
        /// highlighted in the grid.
        /// </summary>
        private void btnAssignCategories_Click(object sender, RoutedEventArgs e)
        {
            var selectedParams = viewModel.Parameters.Where(p => p.IsSelected).ToList();

            if (selectedParams.Any())
            {
                ShowSelectedCategoriesAsCheckedInCategoriesWindow(selectedParams);
            }
            else
            {
                AlertService.ShowNoSelectionMessage(Holder156.GetSelection());
            }


        }
        /// <summary>
        /// The button sits inside a row template, so its DataContext is that row's ParameterInfo;
        /// any other sender or context is ignored.
        /// </summary>
        private void btnShowCategories_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement fe))
            {
                return;
            }

            var parameterInfo = fe.DataContext as ParameterInfo;
            if (parameterInfo == null)
            {
                return;
            }

            ShowCategoriesWindow(parameterInfo);
        }

        /// <summary>
        /// An empty list does nothing, since neither branch matches a count of zero.
        /// </summary>
        private void ShowSelectedCategoriesAsCheckedInCategoriesWindow(List<ParameterInfo> parameters)
        {
            //if more than one is selected, the common categories are labled checked, this window will always edit one prarmeter only
            if (parameters.Count == 1)
            {
                var parameterInfo = parameters[0];

                ShowCategoriesWindow(parameterInfo);
            }
            else if (parameters.Count > 1)
            {
                //clear all selections
                SessionState.Categories.ForEach(ci => ci.IsSelected = false);

                //Grouping repeated categories to show common selected items in CategoriesWindow
                var uniqueCategoriesListWithIsSelectedNullableBool = new List<CategoryInfo>();
                // Categories are grouped by CategoryName, but the result is later matched back by
                // CategoryId.
                var categoryNdIAndSelectedBooleanListDictionary = parameters.SelectMany(pi => pi.Categories).GroupBy(ci => ci.Name).ToDictionary(g => g.Key, g => g.ToList());
                // Example: with A having Walls and Windows checked and B having only Walls
                // checked, and Doors unchecked in both, Walls stays checked, Doors stays unchecked
                // and Windows becomes null, which is the mixed state.
                foreach (var categoryNdIAndSelectedBooleanList in categoryNdIAndSelectedBooleanListDictionary)
                {
                    if (categoryNdIAndSelectedBooleanList.Value.All(ci => ci.IsSelected == true))
                    {
                        var selectedCategoryInfo = categoryNdIAndSelectedBooleanList.Value.FirstOrDefault();
                        uniqueCategoriesListWithIsSelectedNullableBool.Add(selectedCategoryInfo);
                    }
                    else if (categoryNdIAndSelectedBooleanList.Value.All(ci => ci.IsSelected == false))//also unselected to repeat unselect for all entry (on multiple params)
                    {
                        var unSelectedCategoryInfo = categoryNdIAndSelectedBooleanList.Value.FirstOrDefault();
                        uniqueCategoriesListWithIsSelectedNullableBool.Add(unSelectedCategoryInfo);
                    }
                    else
                    {
                        // Null marks a category that is checked on some of the selected parameters
                        // but not on all of them; it is set on a copy of the group's first entry, so
                        // the first parameter's own entry keeps its state.
                        var unSelectedCategoryInfo = CategoryInfo.CopyCategories(categoryNdIAndSelectedBooleanList.Value.Take(1).ToList())[0];
                        unSelectedCategoryInfo.IsSelected = null;
                        uniqueCategoriesListWithIsSelectedNullableBool.Add(unSelectedCategoryInfo);
                    }
                }


                if (CategoriesWindow.OpenDialog(uniqueCategoriesListWithIsSelectedNullableBool) == true)
                {
                    // Entries left strictly true are checked on every parameter; an entry still
                    // null after the dialog (a mixed category left untouched) keeps each
                    // parameter's own state.
                    var selectedCategoryIdList = uniqueCategoriesListWithIsSelectedNullableBool.Where(c => c.IsSelected == true).Select(ci => ci.Id).ToList();
                    var mixedCategoryIdList = uniqueCategoriesListWithIsSelectedNullableBool.Where(c => c.IsSelected == null).Select(ci => ci.Id).ToList();
                    foreach (var parameterInfo in parameters)
                    {
                        var keptCategoryIdList = parameterInfo.Categories.Where(ci => ci.IsSelected == true && mixedCategoryIdList.Contains(ci.Id)).Select(ci => ci.Id).ToList();
                        parameterInfo.Categories.ForEach(ci => ci.IsSelected = true);
                        // Only Existing moves to Modified; any other state is kept as it is.
                        if (parameterInfo.UpdateState == UpdateStates.Existing)
                        {
                            parameterInfo.UpdateState = UpdateStates.Modified;
                        }
                        parameterInfo.Categories.ForEach(ci => ci.IsSelected = false);
                        // Each parameter ends up with the categories checked in the dialog, plus
                        // the mixed ones it held before.
                        parameterInfo.Categories.Where(ci => selectedCategoryIdList.Contains(ci.Id) || keptCategoryIdList.Contains(ci.Id)).ToList().ForEach(ci => ci.IsSelected = true);
                        parameterInfo.RefreshAssignedCategories();
                    }
                }
            }
        }

        /// <summary>
        /// The list is handed to the dialog and nothing is copied back here; on a true result only
        /// the state flag and RefreshAssignedCategories are updated.
        /// </summary>
        private void ShowCategoriesWindow(ParameterInfo parameterInfo)
        {
            if (parameterInfo != null)
            {
                if (CategoriesWindow.OpenDialog(parameterInfo.Categories) == true)
                {
                    if (parameterInfo.UpdateState == UpdateStates.Existing)
                    {
                        parameterInfo.UpdateState = UpdateStates.Modified;
                    }
                    parameterInfo.RefreshAssignedCategories();
                }
            }
        }

        private void CheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            // Select-all skips parameters that are in use, but unchecking clears every parameter,
            // in use or not.
            viewModel.Parameters.Where(p => !p.IsInUse).ToList().ForEach(p => p.IsSelected = true);
        }

        private void CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            viewModel.Parameters.ToList().ForEach(p => p.IsSelected = false);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                // Spreads the clicked checkbox's new state to every row highlighted in the grid,
                // so several rows can be toggled with one click.
                ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList().ForEach(parameter => parameter.IsSelected = (bool)checkBox.IsChecked);
            };
        }

        private void cmbExport_Import_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs on every selection change, including changes made from code.
            viewModel.Export(ExportImportComboBox);
        }

        private void cbShowExistingParameters_Checked(object sender, RoutedEventArgs e)
        {
            RefreshGrid();
        }

        private void cbShowExistingParameters_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshGrid();
        }

        private void dgCreateParameters_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var parameterInfo = ParametersGrid.CurrentItem as ParameterInfo;
            // A bound text column takes its binding path as SortMemberPath, so this check depends
            // on the name column staying bound to ParameterModifiedName.
            if (e.Column.SortMemberPath == "ParameterModifiedName")
            {
                if (parameterInfo != null)
                {
                    // Renaming is blocked when IsNewParameter returns true or the parameter is in
                    // use; other columns are never cancelled here.
                    if (parameterInfo.IsNewParameter || parameterInfo.IsInUse)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void dgCreateParameters_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            GridEditing.HandleCellEditEnding(ParametersGrid, e, viewModel.Parameters.ToList(), false);
        }

        private void dgCreateParameters_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (UIHandler.ValidateNumericInput(e.Text, false, Window.GetWindow(this)))
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// ShowExistingCheckBox.IsChecked == false is passed as the third argument, so an unchecked
        /// box sets it and a null state is treated like checked.
        /// </summary>
        public bool SearchTextFilter(object o)
        {
            return viewModel.FilterParameters((ParameterInfo)o, SearchTextBox.Text, ShowExistingCheckBox.IsChecked == false);
        }

        private void cmbParamType_DropDownClosed(object sender, EventArgs e)
        {
            // The parameter types are refreshed from the combo before the grid, so the refreshed
            // view sees the new type choice.
            viewModel.ChangeShowParameterWithParameterTypeCategory(ParamTypeComboBox);
            RefreshGrid();
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshGrid();
        }



        public void RefreshGrid()
        {
            // Reads viewModel directly, so calling this before Initialize throws; only the second
            // refresh is guarded.
            CollectionViewSource.GetDefaultView(viewModel.Parameters).Refresh();

            // ItemsSource is null until Initialize has bound the grid, and in that case only the
            // first refresh runs.
            if (ParametersGrid.ItemsSource != null)
            {
                try
                {
                    CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();

                }
                catch (Exception e)
                {
                    SessionState.LoggerInstance.LogError(e);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model comes from the window hosting this control, so the control has to be
            // in a window by the time Loaded fires.
            Initialize(Window.GetWindow(this).DataContext as ModelParameterModel);

            Keyboard.Focus(this);
        }
    }
}
