/*
 * Drives the copy-parameters panel: the first BindInitialValues call ties it to a
 * TransferParameterModel and fills the source-family combo, the parameter-kind combo and the
 * target-family grid; later calls only refresh. Choosing a source family, from the combo or by
 * picking an element in the model, binds its parameters to the left grid with SearchTextFilter.
 * Both grids are filtered views. The shared search box applies to whichever grid last changed
 * selection, which TransformSearch tracks, and the hide-existing box feeds both filters. Ticks,
 * renames, resets and edits change the bound ParameterInfo and FamilyInfo objects in place, then
 * call the view model's Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.ParaManager.Core.Base;
using BR = AlneNex.LanDict.Language.Lang;
using AlneNex.One.ParaManager.Helper;
using Microsoft.Xaml.Behaviors;
using Support;
using Binding = System.Windows.Data.Binding;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    /// <summary>
    /// Interaction logic for TransformParameters.xaml
    /// </summary>
    public partial class TransformParameters : UserControl
    {
        #region declarations
        /// <summary>
        /// Document used for picking and element lookup; it is set only on the first
        /// BindInitialValues call.
        /// </summary>
        UIDocument _uidocument;
        /// <summary>
        /// Holds the view model's own Items collection, not a copy, so filtering and ticking in the
        /// family grid act on the view model's objects.
        /// </summary>
        ObservableCollection<FamilyInfo> exchangeFamilyParameters;
        /// <summary>
        /// Family whose parameters fill the left grid. It is null until a family is chosen, and
        /// most handlers do nothing while it is null.
        /// </summary>
        FamilyInfo _sourceFamily;
        /// <summary>
        /// List copy of Items taken on the first bind; it feeds the source combo and the
        /// element-pick lookup, so later changes to Items don't reach it.
        /// </summary>
        List<FamilyInfo> familycollection;
        /// <summary>
        /// Parameter-kind options from SortOptionsCMB; the drop-down handler reads entries 0 to 2
        /// by index, so the list needs at least three.
        /// </summary>
        List<ParametersStorge> _bindingsTransform;
        /// <summary>
        /// Which grid the search box filters; the grids' selection handlers switch it.
        /// </summary>
        private TransformSearch transformSearch;
        /// <summary>
        /// Set while one grid's selection handler clears the other grid's selection.
        /// </summary>
        private bool _clearingSelection;

        public ObservableCollection<FamilyInfo> ExchangeFamilyParameters
        {
            get { return exchangeFamilyParameters; }
            set { exchangeFamilyParameters = value; }
        }


        public FamilyInfo SourceFamily
        {
            get { return _sourceFamily; }
            set { _sourceFamily = value; }
        }

        public List<FamilyInfo> FamilyCollection
        {
            get { return familycollection; }
            set { familycollection = value; }
        }
        private List<ParametersStorge> BindingsTransform
        {
            get { return _bindingsTransform; }
            set { _bindingsTransform = value; }
        }

        private TransformSearch TransformSearch
        {
            get { return transformSearch; }
            set { transformSearch = value; }
        }

        /// <summary>
        /// Created once in BindInitialValues and passed to every rename request.
        /// </summary>
        ModifyInfo _modifyInfo;
        private ModifyInfo ModifyInfo
        {
            get { return _modifyInfo; }
            set { _modifyInfo = value; }
        }
        ModelWindow _Mainwindow;
        public ModelWindow CurrentMainWindow { get => _Mainwindow; set => _Mainwindow = value; }

        /// <summary>
        /// Null until the first BindInitialValues call; that null test separates first setup from a
        /// later refresh.
        /// </summary>
        TransferParameterModel _transferViewModel;
        #endregion

        public TransformParameters()
        {
            InitializeComponent();

            // The selection behaviours' bindings have no source, so they resolve against the
            // DataContext, which becomes the view model only in BindInitialValues.
            var familySelectionBehavior = new DataGridSelectionBehavior<FamilyInfo>();
            BindingOperations.SetBinding(familySelectionBehavior, DataGridSelectionBehavior<FamilyInfo>.SelectedItemsProperty,
                new Binding("SelectedFamilyItems"));
            Interaction.GetBehaviors(familyGrid).Add(familySelectionBehavior);

            var parameterSelectionBehavior = new DataGridSelectionBehavior<ParameterInfo>();
            BindingOperations.SetBinding(parameterSelectionBehavior, DataGridSelectionBehavior<ParameterInfo>.SelectedItemsProperty,
                new Binding("SelectedItems"));
            Interaction.GetBehaviors(parameterGrid).Add(parameterSelectionBehavior);
        }

        /// <summary>
        /// The first call stores the document and view model and binds the combos and the family
        /// grid. Every later call ignores its arguments and only asks the view model to refresh.
        /// </summary>
        public void BindInitialValues(UIDocument uidocument, TransferParameterModel transferViewModel)
        {
            if (_transferViewModel == null)
            {
                _uidocument = uidocument;
                _transferViewModel = transferViewModel;

                ExchangeFamilyParameters = transferViewModel.Items;
                FamilyCollection = transferViewModel.Items.ToList();
                BindingsTransform = transferViewModel.SortOptionsCMB;
                this.DataContext = transferViewModel;
                ModifyInfo = new ModifyInfo();

                // The parameter-kind combo is filled even with no families; the source combo and
                // family grid are bound only when at least one family exists.
                paramTypeCombo.ItemsSource = BindingsTransform.Cast<CmbBase>().ToList();
                if (FamilyCollection.Count > 0)
                {
                    fromFamilyCombo.ItemsSource = FamilyCollection.Cast<CmbBase>().ToList();
                    familyGrid.ItemsSource = ExchangeFamilyParameters;
            familyGrid.Items.Filter = SearchFamilyTextFilter;
                    return;
                }

            }
            else
            {
                Refresh();
            }
        }

        /// <summary>
        /// Needs a chosen source family, because SourceFamily is read without a null check. It
        /// re-runs the parameter filter and re-binds the family grid only when the source has
        /// parameters.
        /// </summary>
        public void UpdateUI()
        {
            if (SourceFamily.Collection.Count() > 0)
            {
                CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
                familyGrid.ItemsSource = ExchangeFamilyParameters;
            familyGrid.Items.Filter = SearchFamilyTextFilter;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((ModelWindow)Window.GetWindow(this)).InitializeViewModel();
            // Runs after the host ModelWindow has initialised its view model; the cast above
            // throws if the host is any other window type.
            UpdateLayout();
        }

        /// <summary>
        /// Searchs the text filter.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns></returns>
        public bool SearchTextFilter(object o)
        {
            // The search text is passed even while the search box targets the family grid, so
            // typed text also filters parameters.
            ParameterInfo parameterInfo = (ParameterInfo)o;
            return _transferViewModel.FilterParameters(parameterInfo, searchBox.Text, hideExistingCheck.IsChecked == true);
        }


        public bool SearchFamilyTextFilter(object o)
        {
            // Keeps a family unless it fails the name test or the used test. The name test is an
            // ordinal, case-sensitive Contains, applied only in Family mode with non-empty text.
            // With the hide box ticked, families whose IsUsed is false are then dropped. Example:
            // text "Door", family "Door-Single", IsUsed false, box ticked: the name passes, the
            // used test hides it.
            bool result = true;

            TransformParameters myself = this;
            FamilyInfo item = (FamilyInfo)o;
            string searchText = myself.searchBox.Text;

            if (myself.TransformSearch == TransformSearch.Family)
                if (!searchText.IsNullOrEmptyString())
                    result = item.Name.Contains(searchText);

            if (result)
                if (hideExistingCheck.IsChecked == true)
                    if (!item.IsUsed)
                        result = false;

            return result;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the FromFamily control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void FromFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unticks the old family's parameters before switching, so their ticks don't carry
            // over if that family is chosen again.
            if (SourceFamily != null)
                SourceFamily.Collection.ToList().ForEach(x => x.IsSelected = false);

            SourceFamily = fromFamilyCombo.SelectedItem as FamilyInfo;

            if (SourceFamily != null)
            {
                parameterGrid.ItemsSource = SourceFamily.Collection;
            parameterGrid.Items.Filter = SearchTextFilter;
                Refresh();
            }

            // If the header box was ticked, this raises CreateCheckBoxAll_Unchecked, which also
            // unticks every visible row of the new family.
            createCheckAll.IsChecked = false;
        }

        /// <summary>
        /// Handles the Click event of the CheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CheckBox_Click_1(object sender, RoutedEventArgs e)
        {
            var chxSender = ((CheckBox)sender);
            // Copies the clicked box's state to every selected row, so ticking one of three
            // selected rows ticks all three.
            parameterGrid.SelectedItems.Cast<ParameterInfo>().ToList().ForEach(x => x.IsSelected = (bool)chxSender.IsChecked);
            Refresh();
        }

        private void CreateCheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            // Items is the filtered view, so only visible rows change: with 12 parameters and 5
            // hidden by the search, 7 get ticked.
            if (parameterGrid.ItemsSource == null) return;
            foreach (var item in parameterGrid.Items)
                ((ParameterInfo)item).IsSelected = true;

            Refresh();
        }

        private void CreateCheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (parameterGrid.ItemsSource == null) return;
            // Unticks only the rows the current filter leaves visible.
            foreach (var item in parameterGrid.Items)
                ((ParameterInfo)item).IsSelected = false;
            Refresh();
        }

        /// <summary>
        /// Handles the Click event of the CheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var senderCheckBox = ((CheckBox)sender);
            if (senderCheckBox == null) return;

            // Same multi-row copy as the parameter grid, applied to the selected families.
            familyGrid.SelectedItems.Cast<FamilyInfo>().ToList().ForEach(x => x.IsSelected = (bool)senderCheckBox.IsChecked);
            Refresh();
        }

        private void CheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            // Only families left visible by SearchFamilyTextFilter are ticked.
            if (familyGrid.ItemsSource == null) return;
            foreach (var item in familyGrid.Items)
                ((FamilyInfo)item).IsSelected = true;
            Refresh();
        }

        private void CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (familyGrid.ItemsSource == null) return;
            foreach (var item in familyGrid.Items)
                ((FamilyInfo)item).IsSelected = false;
            Refresh();
        }

        /// <summary>
        /// Handles the DropDownClosed event of the cmbParamType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbParamType_DropDownClosed(object sender, EventArgs e)
        {
            if (SourceFamily != null)
            {
                // Parameters are reloaded before the combo index is set from the flags.
                _transferViewModel.ParameterSource.ReloadParameters();

                // Entries 1 and 2 are the two checkable options. Both ticked shows entry 0 with
                // its flag set; one ticked shows that entry; neither shows entry 0 with its flag
                // cleared. Example: 1 ticked and 2 not gives index 1.
                if (BindingsTransform[1].IsSelected && BindingsTransform[2].IsSelected)
                {
                    BindingsTransform[0].IsSelected = true;
                    paramTypeCombo.SelectedIndex = 0;
                }
                else if (BindingsTransform[1].IsSelected)
                    paramTypeCombo.SelectedIndex = 1;
                else if (BindingsTransform[2].IsSelected)
                    paramTypeCombo.SelectedIndex = 2;
                else
                {
                    BindingsTransform[0].IsSelected = false;
                    paramTypeCombo.SelectedIndex = 0;
                }

                // Re-binds so the filter runs over the reloaded parameters; this is skipped when
                // the family has none.
                if (SourceFamily.Collection.Count() > 0)
                    parameterGrid.ItemsSource = SourceFamily.Collection;
            parameterGrid.Items.Filter = SearchTextFilter;

            }
        }

        /// <summary>
        /// Handles the Click event of the btnSelectElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSelectElement_Click(object sender, RoutedEventArgs e)
        {
            var _sel_filter = new SelectionFilter();

            try
            {
                // The window is hidden so the user can click in the model. It is reactivated at
                // the end after a pick, a cancel or an invalid-operation error.
                CurrentMainWindow.Hide();

                // PickObject waits until an element passing SelectionFilter is clicked; pressing
                // Escape throws OperationCanceledException, which the first catch ignores.
                var _sourceelement = _uidocument.Selection.PickObject(ObjectType.Element, _sel_filter, App.language.SelectSourceFamilyElementInstance).ElementId;

                var _familyInstance = _uidocument.Document.GetElement(_sourceelement) as FamilyInstance;

                // Elements that are not family instances give null, and nothing happens.
                if (_familyInstance != null)
                {
                    var _selectedFamily = _familyInstance.Symbol.Family;


                    if (_selectedFamily.IsNotNullOrDefault() && !_selectedFamily.IsSystemFamily())
                    {
                        // Matching uses FamilyInfo.Equals against the Revit Family. Setting the
                        // combo's selection raises FromFamily_SelectionChanged, which binds the
                        // parameter grid.
                        var matchedFamily = FamilyCollection.FirstOrDefault(x => x.Equals(_selectedFamily));

                        if (matchedFamily != null)
                            fromFamilyCombo.SelectedItem = matchedFamily;
                    }
                    else
                        AlertService.ShowNoSelectionMessage(App.language.SelectSourceFamilyElementInstance);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException) { }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                // An InvalidOperationException gets a message only when the active view is a
                // schedule, panel schedule or report; otherwise it is ignored.
                if (_uidocument.ActiveView.ViewType == ViewType.Schedule ||
                    _uidocument.ActiveView.ViewType == ViewType.PanelSchedule ||
                    _uidocument.ActiveView.ViewType == ViewType.Report)
                    AlertService.ShowNoSelectionMessage(BR.SelectingNIsClosedActiveView.Translate());
            }

            CurrentMainWindow.Activate();
        }

        /// <summary>
        /// Handles the Click event of the btnModifyName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnModifyName_Click(object sender, RoutedEventArgs e)
        {
            // Sends the shared ModifyInfo and a list copy of the source parameters to the view
            // model's rename.
            if (SourceFamily != null)
                _transferViewModel.ChangeName(ModifyInfo, SourceFamily.Collection.
                     ToList());
        }

        /// <summary>
        /// Handles the Click event of the cbhideExistingParameters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void cbhideExistingParameters_Click(object sender, RoutedEventArgs e)
        {
            if (SourceFamily != null)
            {
                // Both grids are re-bound so their filters read the new state of the hide box.
                _transferViewModel.ParameterSource.ReloadParameters();
                parameterGrid.ItemsSource = SourceFamily.Collection;
            parameterGrid.Items.Filter = SearchTextFilter;
            }
            if (ExchangeFamilyParameters != null)
                familyGrid.ItemsSource = ExchangeFamilyParameters;
            familyGrid.Items.Filter = SearchFamilyTextFilter;

        }

        /// <summary>
        /// Handles the SelectionChanged event of the FromExchangeParameters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dgFromExchangeParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting in the parameter grid points the search at parameters and clears the
            // family grid's selection. The text is cleared while the mode is still Family, so the
            // TextChanged it raises refreshes the family grid back to its unfiltered list before
            // the mode changes.
            if (_clearingSelection) return;
            _clearingSelection = true;
            this.familyGrid.SelectedItems.Clear();
            _clearingSelection = false;
            if (TransformSearch == TransformSearch.Family)
                searchBox.Text = string.Empty;
            TransformSearch = TransformSearch.Parameter;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the dgFamilies control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dgFamilies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors the parameter grid handler: leaving Parameter mode empties the search first,
            // so the parameter grid refreshes unfiltered before the switch.
            if (_clearingSelection) return;
            _clearingSelection = true;
            this.parameterGrid.SelectedItems.Clear();
            _clearingSelection = false;
            if (TransformSearch == TransformSearch.Parameter)
                searchBox.Text = string.Empty;
            TransformSearch = TransformSearch.Family;
        }

        /// <summary>
        /// Handles the TextChanged event of the txtFamiliessSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void txtFamiliessSearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                // Only the grid the search currently targets is refreshed; parameters are reloaded
                // before the view re-runs SearchTextFilter.
                if (parameterGrid.ItemsSource != null && TransformSearch == TransformSearch.Parameter)
                {
                    _transferViewModel.ParameterSource.ReloadParameters();
                    CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
                }
                else if (familyGrid.ItemsSource != null && TransformSearch == TransformSearch.Family)
                    CollectionViewSource.GetDefaultView(familyGrid.ItemsSource).Refresh();
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown out of the text event.
                SessionState.LoggerInstance.LogError(ex);
            }
        }

        #region MyRegion

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        private void Refresh()
        {
            // Every tick, reset, selection and edit handler in this control ends by calling this.
            _transferViewModel.Refresh();
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the BtnClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            if (SourceFamily != null)
            {
                // Discards edits: each parameter's value goes back to InitBinding and its state to
                // Existing.
                SourceFamily.Collection.ToList().ForEach(x => x.DataBinding = x.InitBinding);

                foreach (ParameterInfo itemInfoSource in SourceFamily.Collection)
                {
                    itemInfoSource.DataBinding = itemInfoSource.InitBinding;
                    itemInfoSource.UpdateState = UpdateStates.Existing;
                }
                Refresh();

            }
        }

        /// <summary>
        /// Handles the CellEditEnding event of the dgFromExchangeParameters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridCellEditEndingEventArgs"/> instance containing the event data.</param>
        private void dgFromExchangeParameters_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Hands the edit to AppState2 with a list copy of the source parameters; with no
            // source family the edit is not passed on.
            if (SourceFamily != null)
                GridEditing.HandleCellEditEnding(parameterGrid, e, SourceFamily.Collection.ToList(), true);
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the dgFromExchangeParameters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void dgFromExchangeParameters_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text for which OnlyNumber returns true is marked handled, so the cell never receives
            // those characters.
            if (e.Text.OnlyNumber(marginZero: false, points: Points.Both))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Handles the SelectedCellsChanged event of the dgFromExchangeParameters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectedCellsChangedEventArgs"/> instance containing the event data.</param>
        private void dgFromExchangeParameters_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Runs on every change of selected cells, so moving around the grid also refreshes the
            // view model.
            Refresh();
        }
    }
}
