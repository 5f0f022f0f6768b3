/*
 * Hosts a five-tab window for editing the parameters of one Revit document: a parameters grid, a
 * category mapper, a transfer view, a family parameters view and a shared parameter file editor.
 * The constructor loads the document's parameters into ModelParameterModel, which drives tabs 0
 * and 1, and builds a TransferParameterModel over the same list for tabs 2 and 3. Apply and tab
 * switches are routed by AppTabs.SelectedIndex to whichever model owns that tab. Three flag fields
 * link pairs of mouse and keyboard events so that each combo box change is applied once. On close,
 * a per-document cache and the grid column layout are written out, and the next window reads them
 * back.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanDict;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using Microsoft.Win32;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for ModelWindow.xaml
    /// </summary>
    public partial class ModelWindow : AlneNexWindow
    {
        /// <summary>
        /// Kept so the transform view can be given the UI document; _doc is read for category
        /// lookups and for the name that keys the JSON cache.
        /// </summary>
        readonly UIDocument _uiDoc;
        readonly Document _doc;
        readonly ModelParameterModel _viewModel;
        private readonly SharedParameterEditorViewModel _sharedParameterEditorViewModel;
        /// <summary>
        /// Assigned once in the constructor through the TransferViewModel property, and shared by
        /// the transform and family views.
        /// </summary>
        private TransferParameterModel _transferViewModel;

        /// <summary>
        /// Set by a right-click and read and cleared by the next ContextMenuOpening, so a grid
        /// context menu only stays open when a right-click asked for it.
        /// </summary>
        private bool createContextMenu = false;
        /// <summary>
        /// Set by any key press in a data type combo; cmb_TypeSelectionChanged then treats the
        /// following selection change as a keyboard change.
        /// </summary>
        private bool OverrideDropDown = false;
        /// <summary>
        /// Set by a left mouse press on a data type combo and cleared on every DropDownClosed, so
        /// only drop-downs the mouse opened apply their choice to the selection.
        /// </summary>
        private bool dropDownOpenedByMouse = false;
        public ModelWindow(UIDocument uiDocument)
        {
            this.LoggerInstance = SessionState.LoggerInstance;
            SessionState.LoggerInstance.Enter();
            // InitializeComponent must run first because the following lines touch named elements
            // such as MessageText and ParametersGrid.
            InitializeComponent();
            _doc = uiDocument.Document;
            _uiDoc = uiDocument;
            _viewModel = new ModelParameterModel(this);
            // CancelDgCellEditEvent is a delegate that the window itself invokes before applying
            // and refreshing, so every such call also runs AfterApply.
            _viewModel.CancelDatagridCellEdit += AfterApply;
            var sharedParameterEditorViewModel = new SharedParameterEditorViewModel(this, OnSave);
            sharedParameterEditorViewModel.MessageTextBlock = MessageText;
            _sharedParameterEditorViewModel = sharedParameterEditorViewModel;
            List<ParameterInfo> categories = ParameterFilters.GetParameters(_doc);
            // Parameters are added in DisplayName order, which fixes the grid's initial row order.
            foreach (var parameter in categories.OrderBy(o => o.DisplayName).ToList())
            {
                _viewModel.Parameters.Add(parameter);
            }
            DataContext = _viewModel;
            // ToList passes the transfer model a snapshot, so parameters added to ParameterInfos
            // later are not in its list.
            TransferViewModel = TransferParameterModel.Create(this, _viewModel.Parameters.ToList());
            TransferViewModel.StatusLabel = MessageText;
            TransferViewModel.ModelParameterModel = _viewModel;
            TransferViewModel.CancelDatagridCellEdit += AfterApply;
            // Restores the pending parameter operations cached under this document's name;
            // Window_Closing writes them back under the same key.
            JsonCacheGenerator.LoadParameterOperation(_viewModel.Parameters, CacheValueToJson.Read(_doc.GetDocumentName()));
            Title = "";
            Globals.ModelWindow = this;
            Globals.ModelWindowIsClosed = false;
            Globals.SearchFilter = SearchTextFilter;
            PreviousButton.Visibility = System.Windows.Visibility.Collapsed;
            // Wires the grid to ParameterInfos with SearchTextFilter as the view filter;
            // RefreshGrid re-runs that filter.
            ParametersGrid.ItemsSource = _viewModel.Parameters;
            ParametersGrid.Items.Filter = SearchTextFilter;
            // Globals.SelectedItem holds the parameter grid columns saved when the previous window
            // closed, and is null on the first open. Widths and orders are copied by header into
            // both transfer column sets.
            if (Globals.SelectedItem != null)
            {
                SharedParameterUpdateOrUpdateFromExcel(TransferViewModel.SharedParameterModel.Columns, Globals.SelectedItem);
                SharedParameterUpdateOrUpdateFromExcel(TransferViewModel.Columns, Globals.SelectedItem);
            }
            SessionState.LoggerInstance.Exit();
        }

        public TransferParameterModel TransferViewModel
        {
            get => _transferViewModel;
            set => _transferViewModel = value;
        }

        /// <summary>
        /// Acts as the shared view filter for whichever tab is active, and returns true on the
        /// transfer and editor tabs so nothing is hidden there. On tab 0 the third argument is true
        /// only when the show-existing box is explicitly unchecked.
        /// </summary>
        protected bool SearchTextFilter(object o)
        {
            bool valueBool = true;
            if (AppTabs.SelectedIndex == 0)
            {
                ParameterInfo parameter = o as ParameterInfo;
                valueBool = _viewModel.
                    FilterParameters(parameter, SearchTextBox.Text,
                    ShowExistingCheckBox.IsChecked == false);
            }
            else if (AppTabs.SelectedIndex == 1)
            {
                valueBool = CategoryMapperView.SearchTextFilter(o);
            }

            return valueBool;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs before the window goes away, so the cache write and the column snapshot still
            // see the live view models.
            CacheValueToJson.Write(_doc.GetDocumentName(), JsonCacheGenerator.GenerateParameterOperation(_viewModel.Parameters));
            Globals.SelectedItem = _viewModel.Columns;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Clears the globals so other code does not reach a closed window or its filter.
            Globals.SearchFilter = null;
            Globals.ModelWindow = null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The lists cross over by name: GetCreateBatchActions fills BatchActionsCombo, and
            // GetBatchActions fills ExportImportCombo.
            var batchActions = BatchAction.GetCreateBatchActions();
            var batchActionsForCreate = BatchAction.GetBatchActions();
            ExportImportCombo.ItemsSource = batchActionsForCreate.Cast<CmbBase>().ToList();
            BatchActionsCombo.ItemsSource = batchActions.Cast<CmbBase>().ToList();
            ParamTypeCombo.ItemsSource = _viewModel.Bindings.Cast<CmbBase>().ToList();
            // Checking the box raises its Checked handler, which refreshes the grid under the
            // filter once the grid is loaded.
            ShowExistingCheckBox.IsChecked = true;
            InitializeScreen();
        }

        #region BUTTON EVENTS
        private void btnClose_Click(object sender, RoutedEventArgs e) => Close();

        private void btnPrevious_Click(object sender, RoutedEventArgs e) => AppTabs.SelectedIndex -= 1;

        private void btnNext_Click(object sender, RoutedEventArgs e) => AppTabs.SelectedIndex += 1;

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Tabs 0 and 1 apply through the model parameter view model, after the user confirms
            // the modified parameters; tabs 2 and 3 apply through the transfer model; tab 4 has no
            // apply path here.
            if (AppTabs.SelectedIndex == 0 || AppTabs.SelectedIndex == 1)
            {
                if (!_viewModel.ConfirmModifiedParameters())
                {
                    return;
                }
                // Invoking the delegate runs AfterApply, which refreshes the active tab's grids,
                // before the operation itself runs.
                _viewModel.CancelDatagridCellEdit();
                _viewModel.RaiseExternalEvent();
            }
            else if (AppTabs.SelectedIndex == 2 || AppTabs.SelectedIndex == 3)
            {
                TransferViewModel.CancelDatagridCellEdit();
                TransferViewModel.RaiseExternalEvent();
            }
        }

        #endregion
        #region TAB CONTROLS
        /// <summary>
        /// SelectionChanged bubbles up from combo boxes and grids inside the tabs, so only events
        /// raised by the TabControl itself are treated as tab switches.
        /// </summary>
        private void tabApp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is TabControl)
            {
                // Resets the shared header state to its defaults (message hidden, help shown,
                // transfer menu off) before each tab turns on what it needs.
                Globals.TransferContextMenu = false;
                this.MessageText.Visibility = System.Windows.Visibility.Collapsed;
                this.HelpLabel.Visibility = System.Windows.Visibility.Visible;
                if (AppTabs.SelectedIndex == 0)
                {
                    RefreshGrid();
                    // Entering tab 0 pulls the column layout from the transfer columns, and
                    // entering tab 3 pushes it back, so both grids keep the same widths and order.
                    SharedParameterUpdateOrUpdateFromExcel(_viewModel.Columns, TransferViewModel.Columns);
                }
                else if (AppTabs.SelectedIndex == 1)
                {
                    CategoryMapperView.Initialize(_viewModel);
                }
                else if (AppTabs.SelectedIndex == 2)
                {
                    this.MessageText.Visibility = System.Windows.Visibility.Visible;
                    this.HelpLabel.Visibility = System.Windows.Visibility.Collapsed;
                    // The Transform tab (2) calls AssignSharedParameter with true and the Family
                    // tab (3) calls it with false.
                    TransferViewModel.AssignSharedParameter(true);
                }
                else if (AppTabs.SelectedIndex == 3)
                {
                    TransferViewModel.AssignSharedParameter(false);
                    Globals.TransferContextMenu = true;
                    SharedParameterUpdateOrUpdateFromExcel(TransferViewModel.Columns, _viewModel.Columns);
                }
                else if (AppTabs.SelectedIndex == 4)
                {
                    this.MessageText.Visibility = System.Windows.Visibility.Visible;
                    this.HelpLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                InitializeScreen();
            }
        }
        /// <summary>
        /// Copies Width and DisplayIndex by matching Header text, taking the first match. Target
        /// columns with no match keep their layout, and extra source columns are ignored. For
        /// example, target "Name" at width 100 and source "Name" at width 250 with index 2 give the
        /// target width 250 and index 2.
        /// </summary>
        private void SharedParameterUpdateOrUpdateFromExcel(List<Column> targetColumns, List<Column> sourceColumns)
        {
            foreach (var c in targetColumns)
            {
                var m = sourceColumns.FirstOrDefault(x => x.Header == c.Header);
                if (m != null)
                {
                    c.Width = m.Width;
                    c.DisplayIndex = m.DisplayIndex;
                }
            }
        }
        #endregion

        private void cmbCreateBatchActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The batch action is chosen from the combo's current selection; InitializeScreen then
            // resyncs the view model.
            _viewModel.BatchAction(BatchActionsCombo);
            InitializeScreen();
        }
        #region CONTEXT MENUS
        private void dgContextDuplicateParams_Click(object sender, RoutedEventArgs e)
        {
            // Both menu actions work on every selected row, and do nothing when there is no
            // selection.
            if (ParametersGrid.SelectedItems.Count > 0)
            {
                _viewModel.DuplicateParameters(ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList());
            }
        }

        private void dgContextDeleteParams_Click(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.SelectedItems.Count > 0)
            {
                _viewModel.DeleteParameters(ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList());
            }
        }


        /// <summary>
        /// A menu opened any other way than through the right-click handler, such as the keyboard
        /// menu key, is blocked, as is any menu with no rows selected. The flag is cleared on each
        /// attempt, so it lasts for one opening only.
        /// </summary>
        private void dgCreateParameters_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (createContextMenu == false || ParametersGrid.SelectedItems.Count == 0)
            {
                e.Handled = true;
            }
            createContextMenu = false;
        }
        private void dgCreateParameters_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            createContextMenu = true;
            try
            {
                // Walks up the visual tree from the clicked element to the nearest cell or column
                // header. A click on empty space, or a source that is not a UIElement, ends at
                // null and gets the header menu.
                DependencyObject parent = e.OriginalSource as UIElement;

                while (parent != null && !(parent is DataGridCell) && !(parent is DataGridColumnHeader))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                if (parent == null || parent is DataGridColumnHeader)
                {
                    ParametersGrid.ContextMenu = ParametersGrid.TryFindResource("headerContextMenu") as ContextMenu;
                    ParametersGrid.ContextMenu.PlacementTarget = ParametersGrid;
                    ParametersGrid.ContextMenu.IsOpen = true;
                    // The menu is opened here directly and the event marked handled.
                    // ContextMenuOpening still sees createContextMenu set to true.
                    e.Handled = true;
                }
                else if (parent is DataGridCell)
                {
                    ParametersGrid.ContextMenu = ParametersGrid.TryFindResource("rowContextMenu") as ContextMenu;
                    ParametersGrid.ContextMenu.PlacementTarget = ParametersGrid;
                    ParametersGrid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
            catch (Exception eee)
            {
                // Any exception while locating or opening a menu is logged and not rethrown, so a
                // right-click cannot end the window.
                SessionState.LoggerInstance.LogError(eee);
            }
        }


        #endregion
        #region COMBOBOX EVENTS

        private void cmbExport_Import_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ends any cell edit before export or import, so the data read reflects a settled
            // grid.
            _viewModel.CancelDatagridCellEdit();
            _viewModel.Export(ExportImportCombo);
        }
        #endregion
        private void btnNewParameter_Click(object sender, RoutedEventArgs e)
        {
            var param = _viewModel.AddParameter();
            // Scrolls the grid so the newly created parameter is visible.
            ParametersGrid.ScrollIntoView(param);
            InitializeScreen();
        }

        private void txtCreateParametersSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            _viewModel.CancelDatagridCellEdit();
            RefreshGrid();
        }

        private void dgCreateParameters_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text for which ValidateNumericInput returns true is marked handled, so it never
            // reaches the cell being edited.
            if (UIHandler.ValidateNumericInput(e.Text, writeLogToFile: false))
            {
                e.Handled = true;
            }
        }

        private void dgCreateParameters_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Passes a copy of the parameter list, with false as the last flag, to the shared cell
            // edit handling.
            GridEditing.HandleCellEditEnding(ParametersGrid, e, _viewModel.Parameters.ToList(), false);
        }



        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox chb)
            {
                // A click on one row's instance box copies that row's new state to every selected
                // row.
                ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList().ForEach(x => x.Instance = (bool)chb.IsChecked);
                InitializeScreen();
            }
        }

        private void CreateCheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource == null)
            {
                return;
            }
            // Items is the filtered view, so the header checkbox changes only the rows the search
            // and the show-existing filter leave visible.
            foreach (ParameterInfo item in ParametersGrid.Items)
            {
                item.Instance = true;
            }
            InitializeScreen();
        }

        private void CreateCheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource == null)
            {
                return;
            }
            foreach (ParameterInfo item in ParametersGrid.Items)
            {
                item.Instance = false;
            }
            InitializeScreen();
        }

        private void cbShowExistingParameters_Checked(object sender, RoutedEventArgs e)
        {
            RefreshGrid();
        }

        private void cbShowExistingParameters_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Does nothing until the grid has an ItemsSource, for example while events fire during
        /// loading.
        /// </summary>
        private void RefreshGrid()
        {
            if (ParametersGrid.ItemsSource != null)
            {
                // The edit is ended first because WPF rejects Refresh on a view that is in an edit
                // transaction. Any exception that still occurs is logged below.
                _viewModel.CancelDatagridCellEdit();

                try
                {
                    // Refreshing the default view re-runs SearchTextFilter over every item.
                    CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();
                }
                catch (Exception ee)
                {
                    SessionState.LoggerInstance.LogError(ee);
                }
            }
        }
        private void cmbWsChooseDataType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            OverrideDropDown = true;
        }

        /// <summary>
        /// Acts only when the mouse opened the drop-down. The chosen data type goes to all selected
        /// rows, and rows whose type becomes PDType.ParameterType are asked for a category in a
        /// modal dialog.
        /// </summary>
        private void cmbWsChooseDataType_DropDownClosed(object sender, EventArgs e)
        {
            if (dropDownOpenedByMouse)
            {
                if (sender is ComboBox cmb)
                {
                    _viewModel.ChangeBindingByProperty(ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList(), cmb);
                    var parameterTypeParameters = ParametersGrid.SelectedItems.Cast<ParameterInfo>().Where(o => o.SelectedDataType?.IsParamType == true);
                    // Tüm seçilen parametrelerde Project Parameter seçeneği var mı?
                    if (parameterTypeParameters.Any())
                    {
                        var familyTypeCategoriesWindow = new FamilyTypeCategoriesWindow();
                        familyTypeCategoriesWindow.ShowDialog();
                        // Tüm seçim yapılan parametrelerin kategorisini ekrandaki seçime göre ayarla DataType ne olursa olsun ayarlanıyor.
                        if (familyTypeCategoriesWindow.DialogResult == true)
                        {
                            foreach (var item in parameterTypeParameters)
                            {
                                item.SetCategoryInfo(familyTypeCategoriesWindow.GetSelectedCategory());
                                // The category's ElementCategoryId is cast to BuiltInCategory to
                                // fetch the Revit Category whose list is stored on the row.
                                item.SetInsList(_doc.Settings.Categories.get_Item((BuiltInCategory)item.GetCategoryInfo().ElementCategoryId));
                            }
                        }
                        else
                        {
                            // If the dialog is cancelled, the rows that already have a category
                            // keep it. Only rows with no category still take the dialog's current
                            // selection.
                            foreach (var item in parameterTypeParameters)
                            {
                                if (item.GetCategoryInfo() == null)
                                {
                                    item.SetCategoryInfo(familyTypeCategoriesWindow.GetSelectedCategory());
                                    item.SetInsList(_doc.Settings.Categories.get_Item((BuiltInCategory)item.GetCategoryInfo().ElementCategoryId));
                                }
                            }
                        }
                    }
                    InitializeScreen();
                }
            }
            // Cleared whether or not anything was applied, so the next drop-down needs a fresh
            // mouse press.
            dropDownOpenedByMouse = false;
        }
        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            // Only a focused combo counts, so changes the bindings make as rows are created or
            // recycled are ignored. Copying to other rows happens only when more than one row is
            // selected.
            if (cmb.IsFocused)
            {
                if (ParametersGrid.SelectedItems.Count > 1)
                {
                    _viewModel.ChangeBindingByProperty(ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList(), cmb);
                }
                InitializeScreen();
            }
        }
        /// <summary>
        /// Handles a keyboard-driven data type change on an unfocused combo. If the new type is a
        /// parameter type and the row has no category, the row gets the first category the document
        /// yields, for example the first entry of GenerateCategoryInfos.
        /// </summary>
        private void cmb_TypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OverrideDropDown)
            {
                if (sender is ComboBox cmb)
                {
                    if (!cmb.IsFocused)
                    {
                        ParameterInfo parameterInfo = cmb.DataContext as ParameterInfo;
                        if (parameterInfo != null)
                        {
                            var cmbDataType = cmb.SelectedItem as ParameterTypeInfo;
                            if (cmbDataType != null)
                            {
                                // The selected item is matched back to the full type list by Key
                                // to read IsParamType.
                                var typeInfo = ParameterTypeInfo.GetParameterTypes().FirstOrDefault(o => o.Key == cmbDataType.Key);
                                if (typeInfo?.IsParamType == true)
                                {
                                    if (parameterInfo.GetCategoryInfo() == null)
                                    {
                                        var cat = _doc.Settings.Categories.GenerateCategoryInfos()?.FirstOrDefault();
                                        parameterInfo.SetCategoryInfo(cat);
                                        parameterInfo.SetInsList(_doc.Settings.Categories.get_Item((BuiltInCategory)parameterInfo.GetCategoryInfo().ElementCategoryId));
                                    }
                                }
                                InitializeScreen();
                                // OverrideDropDown is cleared only on this path. Every other
                                // selection change falls through to ProperInitializeScreen.
                                OverrideDropDown = false;
                                return;
                            }
                        }
                    }
                }
            }
            cmb_SelectionChanged(sender, e);

        }
        /// <summary>
        /// Records that the mouse is about to open a data type drop-down; DropDownClosed reads this
        /// flag.
        /// </summary>
        private void ParamTypePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBox)
            {
                dropDownOpenedByMouse = true;
            }
        }

        /// <summary>
        /// Blocks edits to the name column when the row being edited is a shared parameter or a
        /// shared parameter definition.
        /// </summary>
        private void dgCreateParameters_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var m = e.Row?.Item as ParameterInfo;
            if (e.Column.SortMemberPath == "ParameterModifiedName" && m != null)
            {
                if (m.IsSharedParameter || m.Definition is ExternalDefinition)
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// The parameter type chosen in the column header changes which parameters the view model
        /// shows, and the grid is refreshed to apply it.
        /// </summary>
        private void cmbParamType_DropDownClosed(object sender, EventArgs e)
        {
            _viewModel.ChangeShowParameterWithParameterTypeCategory(ParamTypeCombo);
            RefreshGrid();
        }
        #region UI & UX POLISHING
        /// <summary>
        /// These Loaded handlers give each child view the view model it shares with this window, so
        /// edits made in a tab reach the same models that Apply uses.
        /// </summary>
        private void TransformParameters_Loaded(object sender, RoutedEventArgs e)
        {
            TransformView.CurrentMainWindow = this;
            TransformView.BindInitialValues(_uiDoc, TransferViewModel);
        }
        private void FamilyParameters_Loaded(object sender, RoutedEventArgs e)
        {
            FamilyView.BindInitialValues(TransferViewModel);
        }
        private void CategoryMapper_Loaded(object sender, RoutedEventArgs e)
        {
            CategoryMapperView.Initialize(_viewModel);
        }
            

        /// <summary>
        /// The Clear button forwards to the transfer model's shared parameter file action.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            TransferViewModel.Clear();
        }

        /// <summary>
        /// Called after nearly every edit in the window to resync the view model through
        /// TransferAppFileToViewModel.
        /// </summary>
        private void InitializeScreen()
        {
            _viewModel.UpdateStatus();
        }

        /// <summary>
        /// Invoked through CancelDgCellEditEvent on both view models. It refreshes the grids of the
        /// active tab, and both tabs 0 and 1 refresh the parameter grid and the category mapper
        /// grid.
        /// </summary>
        private void AfterApply()
        {
            if (AppTabs.SelectedIndex == 0 || AppTabs.SelectedIndex == 1)
            {
                this.ParametersGrid.Items.Refresh();
                this.CategoryMapperView.ParametersGrid.Items.Refresh();
            }
            else if (AppTabs.SelectedIndex == 2)
            {
                this.TransformView.parameterGrid.Items.Refresh();
            }
            else if (AppTabs.SelectedIndex == 3)
            {
                this.FamilyView.FamilyGrid.Items.Refresh();
            }
        }
        private void SharedParameters_Loaded(object sender, RoutedEventArgs e)
        {
            SharedEditorView.BindViewModel(_sharedParameterEditorViewModel);
        }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            _sharedParameterEditorViewModel.SaveAsCommand();
        }

        /// <summary>
        /// Callback given to the shared parameter editor view model. After a save, it scrolls to
        /// the saved entry and selects it.
        /// </summary>
        private void OnSave(SharedParameterInfo info)
        {
            SharedEditorView.ParameterGrid.ScrollIntoView(info);
            SharedEditorView.ParameterGrid.SelectedItem = info;
        }
        /// <summary>
        /// Puts the sender back on its first item after every change. The second SelectionChanged
        /// this raises finds index 0 already set and stops there.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (sender as ComboBox).SelectedIndex = 0;
        }
        #endregion

    }
}
