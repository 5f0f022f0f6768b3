/*
 * Reads the parameters of the family open in the document into ParameterInfo rows held by a
 * FamilyParameterModel, which serves as the window's DataContext and feeds the Parameters grid. A
 * TransferParameterModel built from a list copy of those rows drives the Families tab, and a
 * SharedParameterEditorViewModel drives the shared-parameter tab. The selected tab index decides
 * what Apply does and which grid gets rebound, and column visibility and width are copied between
 * the two models when switching to tab 0 or 3. While open, the window and its SearchTextFilter
 * are registered in AppState2; both are cleared on close. Flags set by key and mouse previews on
 * the type combo tell the later SelectionChanged and DropDownClosed handlers whether a choice came
 * from the keyboard or the mouse.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Extensions;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.UI.UserControls;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for FamilyWindow.xaml
    /// </summary>
    public partial class FamilyWindow : AlneNexWindow
    {
        #region Properties
        /// <summary>
        /// Source of the FamilyManager parameters.
        /// </summary>
        private readonly Document doc;
        /// <summary>
        /// Model behind the Parameters tab. Reload replaces it, so handlers read the field each
        /// time and never keep their own reference.
        /// </summary>
        private FamilyParameterModel powerBiFamilyParameterDataModel;
        /// <summary>
        /// Families-tab model, created once in the constructor from a list copy of the rows; Reload
        /// does not rebuild it.
        /// </summary>
        private TransferParameterModel transferParameterDataModel;
        private readonly SharedParameterEditorViewModel sharedParameterEditorViewModel;
        /// <summary>
        /// Set by a right mouse button press and reset on every ContextMenuOpening, so only a menu
        /// that follows a right click on the grid is allowed to open.
        /// </summary>
        private bool isVisibilityContextMenu;
        /// <summary>
        /// Set by a key press in the type cell's combo so cmb_TypeSelectionChanged can handle a
        /// keyboard choice; cleared there once such a choice is handled.
        /// </summary>
        private bool isCatEditor;
        /// <summary>
        /// Set by a mouse press on a type combo item; cmbWsChooseDataType_DropDownClosed applies
        /// categories only when it is set, then always clears it.
        /// </summary>
        private bool isTypeEditor;
        #endregion
        #region Constructors
        /// <summary>
        /// InitializeComponent must run first because the following lines touch named elements. The
        /// rows must be loaded before TransferParameterModel.Create, which receives a list copy of
        /// the collection taken at that moment.
        /// </summary>
        public FamilyWindow(Document document)
        {
            this.SetLogger(Svc.Logger);
            InitializeComponent();
            Svc.Logger.LogStart();
            // The behavior is attached to the grid and pushes the grid's selected items into a
            // ParameterSelections property through a binding with no explicit source.
            var viewModel = new DataGridSelectionBehavior<ParameterInfo>();
            BindingOperations.SetBinding(viewModel, DataGridSelectionBehavior<ParameterInfo>.SelectedItemsProperty, new System.Windows.Data.Binding("ParameterSelections"));
            Interaction.GetBehaviors(this.ParametersGrid).Add(viewModel);
            doc = document;
            Title = "";
            // Both registrations below are undone in Window_Closed.
            AppState2.MainWindow = this;
            AppState2.IsInFamilyEnv = true;
            AppState2.SearchTextFilter = SearchTextFilter;
            // Checked means search all: SearchTextFilter passes true as its third argument only
            // when this box is unchecked.
            this.SearchAllCheck.IsChecked = true;
            this.DataContext = powerBiFamilyParameterDataModel = new FamilyParameterModel(this);
            // The model raises this event to make the window rebind the grid of the current tab;
            // btnApply_Click also invokes it directly before reading changes.
            powerBiFamilyParameterDataModel.CancelDgCellEditEvent += new ParameterBaseModel.CancelDgCellEditDelegate(this.RefreshGridBindings);
            this.FilterCheck.DataContext = powerBiFamilyParameterDataModel;
            

            //Get Parameter By 
            var familyParameters = GetParameters();
            // Rows are added ordered by Name, so the grid starts alphabetical until the user sorts
            // it.
            foreach (var parameterInfo in familyParameters.OrderBy(w=>w.Name))
                this.powerBiFamilyParameterDataModel.ParameterDataModelBase.Add(parameterInfo);

            // The callback lets the view model ask the window to scroll to and select a given
            // shared parameter in the shared-parameter grid.
            var SharedParameterEditorViewModel_this = new SharedParameterEditorViewModel(this, WriteSharedParameter);
            SharedParameterEditorViewModel_this.StatusTextBlock = this.StatusText;
            this.sharedParameterEditorViewModel = SharedParameterEditorViewModel_this;

            // ToList copies only the list; the ParameterInfo objects are the same instances, so an
            // edit to a row is seen by both models, but rows added later are not in this list.
            this.transferParameterDataModel = TransferParameterModel.Create(this, this.powerBiFamilyParameterDataModel.ParameterDataModelBase.ToList());
            this.transferParameterDataModel.CancelDgCellEditEvent += new ParameterBaseModel.CancelDgCellEditDelegate(this.RefreshGridBindings);
            this.transferParameterDataModel.SetAllParametersStatus(false);
            this.transferParameterDataModel.StatusTextBlock = this.StatusText;
            this.transferParameterDataModel.FamilyParameterModel = this.powerBiFamilyParameterDataModel;
            // Columns stored by Window_Closing in an earlier session are applied here, matched by
            // name; nothing happens when none were stored.
            if (Globals.SelectedItem != null)
                ApplyColumnsToAnother(this.transferParameterDataModel.ColumnsInfo, Globals.SelectedItem);
            Svc.Logger.LogEnd();
        }
        #endregion
        #region Events
        /// <summary>
        /// Combo items and the grid's item source are bound only after load. The grid gets
        /// SearchTextFilter as its predicate, so every row passes through the model's search logic.
        /// </summary>
        private  void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Svc.Logger.LogStart();
            var parameterBindingList1 = BatchAction.GetPrimaryBatchActions();
            var parameterBindingList2 = BatchAction.GetBatchActions();
            // The first combo gets the primary batch actions and the second the other batch
            // actions, which is the reverse of their left-to-right order in the toolbar.
            this.FirstActionCombo.ItemsSource = parameterBindingList1.Cast<CmbBase>().ToList();
            this.SecondActionCombo.ItemsSource = parameterBindingList2.Cast<CmbBase>().ToList();
            this.ParamTypeCombo.ItemsSource = this.powerBiFamilyParameterDataModel.GetParamTypes().Cast<CmbBase>().ToList();
            this.ParametersGrid.ItemsSource = this.powerBiFamilyParameterDataModel.ParameterDataModelBase;
            this.ParametersGrid.Items.Filter = new Predicate<object>(SearchTextFilter);
            this.RefreshGrids();

            Svc.Logger.LogEnd();
        }
        /// <summary>
        /// Saves the Parameters-tab column settings. The constructor later applies those settings
        /// to the Families-tab model.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Globals.SelectedItem = this.powerBiFamilyParameterDataModel.ColumnsInfo;
        }
        /// <summary>
        /// Clears the registrations made in the constructor so the managers no longer point at this
        /// window or its filter.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            AppState2.MainWindow = null;
            AppState2.SearchTextFilter = null;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e) => this.Close();
        /// <summary>
        /// SelectionChanged bubbles up from the combos and grids inside the tabs, so only events
        /// raised by a TabControl itself are handled. A row selection in the Parameters grid does
        /// not count as a tab switch.
        /// </summary>
        private void tabApp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource is TabControl)
            {
                // Every tab switch first restores InfoLabel; only tab 4 swaps in StatusText below.
                this.StatusText.Visibility = System.Windows.Visibility.Collapsed;
                this.InfoLabel.Visibility = System.Windows.Visibility.Visible;
                // Column settings follow the user between tabs 0 and 3, matched by name. For
                // example, hiding Value on the Families tab hides it on the Parameters tab on
                // return, and the reverse happens on the way out.
                if (this.MainTabs.SelectedIndex == 0)
                {
                    this.RefreshGrids();
                    ApplyColumnsToAnother(this.powerBiFamilyParameterDataModel.ColumnsInfo, this.transferParameterDataModel.ColumnsInfo);
                    return;
                }
                if (this.MainTabs.SelectedIndex == 3)
                {
                    ApplyColumnsToAnother(this.transferParameterDataModel.ColumnsInfo, this.powerBiFamilyParameterDataModel.ColumnsInfo);
                    return;
                }
                if (this.MainTabs.SelectedIndex == 4)
                {
                    this.StatusText.Visibility = System.Windows.Visibility.Visible;
                    this.InfoLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Asks the model for a new empty row and scrolls the grid to it.
        /// </summary>
        private void btnNewParameter_Click(object sender, RoutedEventArgs e)
        {
            var parameterInfo = this.powerBiFamilyParameterDataModel.AddParameter();
            this.ParametersGrid.ScrollIntoView(parameterInfo);
            this.RefreshGrids();
        }
        /// <summary>
        /// Applies pending cell edits for the selected row only. With nothing selected it does
        /// nothing, and failures are logged rather than thrown.
        /// </summary>
        private void RefreshGrid()
        {
            if (this.ParametersGrid.SelectedItem == null)
                return;
            try
            {
                this.ParametersGrid.CommitEdit(DataGridEditingUnit.Row, true);
            }
            catch (Exception ex)
            {
                Svc.Logger.LogError(ex);
            }
        }
        /// <summary>
        /// Blocks the menu unless a right click just came first, at least one row is selected, and
        /// none of the selected rows is built-in. The flag is reset every time, so each menu needs
        /// a new right click.
        /// </summary>
        private void dgParameters_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!this.isVisibilityContextMenu || this.ParametersGrid.SelectedItems.Count == 0 || this.ParametersGrid.SelectedItems.Cast<ParameterInfo>().Any(item => item.IsBuiltInParameter))
                e.Handled = true;
            this.isVisibilityContextMenu = false;
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to the first row or column header. A
        /// header, or reaching the root with neither found, opens the header menu; a row opens the
        /// row menu.
        /// </summary>
        private void dgParameters_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.isVisibilityContextMenu = true;
            try
            {
                DependencyObject depObj = e.OriginalSource as DependencyObject;
                while (depObj != null && !(depObj is DataGridRow) && !(depObj is DataGridColumnHeader))
                    depObj = VisualTreeHelper.GetParent(depObj);
                if (depObj == null || depObj is DataGridColumnHeader)
                {
                    // FindResource throws if the resource is missing; the catch below logs that
                    // and no menu opens.
                    this.ParametersGrid.ContextMenu = this.ParametersGrid.FindResource("headerContextMenu") as ContextMenu;
                    this.ParametersGrid.ContextMenu.PlacementTarget = this.ParametersGrid;
                    this.ParametersGrid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
                else
                {
                    if (!(depObj is DataGridRow))
                        return;
                    this.ParametersGrid.ContextMenu = this.ParametersGrid.FindResource("rowContextMenu") as ContextMenu;
                    this.ParametersGrid.ContextMenu.PlacementTarget = this.ParametersGrid;
                    this.ParametersGrid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Svc.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Filters typed text only while the grid is in the Editing state. When the name check
        /// returns true, the character is swallowed.
        /// </summary>
        private void dgParameters_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var datagrid = (sender as CustomDataGrid.CustomDataGrid);
            if ((datagrid != null) && !datagrid.IsEditing())
            {
                return;
            }
            if (UIHandler.ValidateNumericInput(e.Text, false, window: null))
            {
                e.Handled = true;
            }
        }
        private void dgParameters_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // The handler receives a list copy of all rows, not only the edited one. The refresh
            // afterwards runs for every edit end, including cancelled ones.
            GridEditing.HandleCellEditEnding(this.ParametersGrid, e, this.powerBiFamilyParameterDataModel.ParameterDataModelBase.ToList(), false);
            this.RefreshGrids();
        }

        /// <summary>
        /// The result depends on the selected tab: 0 is parameters, 1 is nested instances, 2 is
        /// nested types and 3 is families. Tab 4 does nothing here; the shared-parameter file is
        /// written through Save As.
        /// </summary>
        private void  btnApply_Click(object sender, RoutedEventArgs e)
        {
            if (this.MainTabs.SelectedIndex == 0)
            {
                // Raising the event rebinds the grid first, so edits still in a cell are committed
                // before rows are read.
                this.powerBiFamilyParameterDataModel.CancelDgCellEditEvent();
                // GetParameters marks every loaded row Existing, so only new or changed rows pass.
                // For example, 40 rows with 2 renamed and 1 added send 3; none sends the
                // no-changes message.
                var parameters = this.powerBiFamilyParameterDataModel.ParameterDataModelBase.Where(pm => pm.UpdateState != UpdateStates.Existing).ToList();
                // The grid edits ParameterModifiedName, so Name still holds the document's current
                // name and is copied into OldName before the update.
                parameters.ForEach(parameter => parameter.OldName = parameter.Name);
                if (parameters.Count() > 0)
                {
                    this.powerBiFamilyParameterDataModel.RaiseExternalEvent(parameters);
                    return;
                }
                AlertService.ShowNoSelectionMessage(LangDictPM.NoChangesFound);
                return;
            }
            if (this.MainTabs.SelectedIndex == 1)
            {
                var data = this.NestedInstancesView.GetNestedParameters();
                if (data.Count() > 0)
                {
                    // The changes are handed to the manager under a transaction name and then the
                    // external event is raised, so the write is not done in this click handler.
                    ExternalParameterHandler.Instance.NestedElementParameters = data;
                    ExternalParameterHandler.ExternalEvent.Raise();
                    return;
                }
                AlertService.ShowNoSelectionMessage(LangDictPM.NoChangesFound);
                return;
            }
            if (this.MainTabs.SelectedIndex == 2)
            {
                var data = this.NestedTypesView.GetNestedParameters();
                if (data.Count() > 0)
                {
                    ExternalParameterHandler.Instance.NestedElementParameters = data;
                    ExternalParameterHandler.ExternalEvent.Raise();
                    // On the Types tab the view also stores the changed values back into its grid
                    // after the raise.
                    this.NestedTypesView.SaveValueChangedToGrid();
                    return;
                }
                AlertService.ShowNoSelectionMessage(LangDictPM.NoChangesFound);
                return;
            }
            if (this.MainTabs.SelectedIndex == 3)
            {
                // Commits cell edits on the Families grid before applying parameters from the
                // selection.
                this.transferParameterDataModel.CancelDgCellEditEvent();
                this.transferParameterDataModel.RaiseExternalEvent();
            }
        }
        /// <summary>
        /// Builds a new model, reads the document again and binds the grid to the new collection.
        /// Combo items and the Families-tab model keep what they were given earlier.
        /// </summary>
        private void Reload_Click(object sender, RoutedEventArgs e)
        {
            this.DataContext = powerBiFamilyParameterDataModel = new FamilyParameterModel(this);
            powerBiFamilyParameterDataModel.CancelDgCellEditEvent += new ParameterBaseModel.CancelDgCellEditDelegate(this.RefreshGridBindings);
            

            //Get Parameter By 
            var familyParameters = GetParameters();
            foreach (var parameterInfo in familyParameters.OrderBy(w => w.Name))
                this.powerBiFamilyParameterDataModel.ParameterDataModelBase.Add(parameterInfo);

            this.ParametersGrid.ItemsSource = this.powerBiFamilyParameterDataModel.ParameterDataModelBase;
            this.ParametersGrid.Items.Filter = new Predicate<object>(SearchTextFilter);

            this.RefreshGrids();
        }

        /// <summary>
        /// The shared-parameter view is bound to the view model only when the view loads.
        /// </summary>
        private void SharedParameters_Loaded(object sender, RoutedEventArgs e)
        {
            this.SharedParametersView.BindViewModel(this.sharedParameterEditorViewModel);
        }

        /// <summary>
        /// Passed to the view model as its callback; scrolling first makes the row visible before
        /// it is selected.
        /// </summary>
        private void WriteSharedParameter(SharedParameterInfo obj)
        {
            this.SharedParametersView.ParameterGrid.ScrollIntoView(obj);
            this.SharedParametersView.ParameterGrid.SelectedItem = obj;
        }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e) => this.sharedParameterEditorViewModel.SaveAs();
        /// <summary>
        /// Sorting is handed to AppState2, which sorts the custom source.
        /// </summary>
        private void dgParameters_Sorting(object sender, DataGridSortingEventArgs e)
        {
            GridEditing.SortUsingCustomSource(this.ParametersGrid, e);
        }

        /// <summary>
        /// Only tabs 0 and 3 have a grid to rebind; any other tab does nothing.
        /// </summary>
        private void RefreshGridBindings()
        {
            switch (this.MainTabs.SelectedIndex) 
            {
                case 0:
                    this.ParametersGrid.Items.Refresh();
                    break;
                case 3:
                    this.FamilyParametersView.FamilyGrid.Items.Refresh();
                    break;
            }
        }
        private void cmbWsChooseDataType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.isCatEditor = true;
        }
        /// <summary>
        /// Runs only after a mouse pick. The chosen type is first applied to all selected rows;
        /// then, for selected rows of a family type, a dialog asks for categories.
        /// </summary>
        private void cmbWsChooseDataType_DropDownClosed(object sender, EventArgs e)
        {
            if (this.isTypeEditor)
            {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    this.powerBiFamilyParameterDataModel.CategorySourceIdOfCollection(this.ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList(), comboBox);
                    IEnumerable<ParameterInfo> source = this.ParametersGrid.SelectedItems.Cast<ParameterInfo>().Where(
                        p => p.ParameterTypeInfo.IsFamilyType);
                    if (source.Any())
                    {
                        FamilyTypeCategoriesWindow instancesAndTypesWindow = new FamilyTypeCategoriesWindow();
                        // OK sets the dialog's categories on every such row. Otherwise, only rows
                        // without a category take what the dialog holds, so existing categories
                        // are kept.
                        if (instancesAndTypesWindow.ShowDialog().GetValueOrDefault())
                        {
                            foreach (var parameter in source)
                            {
                                parameter.CategoryInfo = instancesAndTypesWindow.Categories;
                                // The category id is cast to BuiltInCategory to derive the
                                // CategoryTypeId stored with the type.
                                parameter.ParameterTypeInfo.CategoryTypeId = Category.GetBuiltInCategoryTypeId((BuiltInCategory)parameter.CategoryInfo.Id).TypeId;
                            }
                        }
                        else
                        {
                            foreach (var parameter in source)
                            {
                                if (parameter.CategoryInfo == null)
                                {
                                    parameter.CategoryInfo = instancesAndTypesWindow.Categories;
                                    parameter.ParameterTypeInfo.CategoryTypeId = Category.GetBuiltInCategoryTypeId((BuiltInCategory)parameter.CategoryInfo.Id).TypeId;
                                }
                            }
                        }
                    }
                }
            }
            // Cleared even when the branch above did not run, so a later keyboard close cannot
            // open the dialog.
            this.isTypeEditor = false;
        }

        /// <summary>
        /// Acts only when the combo has the focus (a user's change). With several rows selected the combo's
        /// value is spread to all of them; with one, only a refresh follows.
        /// </summary>
        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.IsFocused)
            {
                if (this.ParametersGrid.SelectedItems.Count > 1)
                {
                    this.powerBiFamilyParameterDataModel.CategorySourceIdOfCollection(this.ParametersGrid.SelectedItems.Cast<ParameterInfo>().ToList(), comboBox);
                }

                RefreshGrids();
            }
        }
        /// <summary>
        /// Handles a keyboard choice of type. If the chosen type, looked up by name in the global
        /// list, is the family type entry and the row has no category, the first family type
        /// category of the session is given.
        /// </summary>
        private void cmb_TypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            if (this.isCatEditor)
            {
                if (sender is ComboBox comboBox)
                {
                    if (!comboBox.IsFocused)
                    {
                        ParameterInfo pi = comboBox.DataContext as ParameterInfo;
                        if (pi != null)
                        {
                            object selectedGroupItem = comboBox.SelectedItem;
                            var ptInfo = selectedGroupItem as ParameterTypeInfo;
                            if (ptInfo != null)
                            {
                                ParameterTypeInfo hasInstanceValue = ParameterTypeInfo.ParameterTypeInfos.FirstOrDefault(t => t.Name == ptInfo.Name);
                                if (hasInstanceValue is { IsParamType: true })
                                {
                                    if (pi.CategoryInfo == null)
                                    {
                                        CategoryInfo categoryInfo = SessionState.FamilyTypeParamCategories?.FirstOrDefault();
                                        pi.CategoryInfo = categoryInfo;
                                        pi.ParameterTypeInfo.CategoryTypeId = Category.GetBuiltInCategoryTypeId((BuiltInCategory)pi.CategoryInfo.Id).TypeId;
                                    }
                                }

                                // The flag is cleared only on this path; if an earlier check
                                // fails, it stays set and the base handler runs.
                                this.isCatEditor = false;
                                return; 
                            }
                        }
                    }
                }
            }
            cmb_SelectionChanged(sender, e);
        }
        /// <summary>
        /// Only a press on an item counts, so clicking the combo's toggle does not mark a mouse
        /// pick.
        /// </summary>
        private void ParamTypePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxItem)
            {
                this.isTypeEditor = true;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Every refresh in this window comes down to asking the model to RefreshWorksets.
        /// </summary>
        private void RefreshGrids()
        {
            this.powerBiFamilyParameterDataModel.RefreshWorksets();
        }
        /// <summary>
        /// Builds one row per family parameter. Excluded definitions, and those the adapter returns
        /// null for, are skipped. Each row is marked Existing, so btnApply_Click leaves it out
        /// until it changes.
        /// </summary>
        private List<ParameterInfo> GetParameters()
        {
            List<ParameterInfo> parameterInfoList = new List<ParameterInfo>();
            foreach (FamilyParameter familyParameter in this.doc.FamilyManager.Parameters)
            {
                if (familyParameter.Definition.IsExcluded())
                    continue;
                ParameterInfo parameterDefValue = new ParameterInfo(familyParameter.Definition);
                if (parameterDefValue != null)
                {
                    InternalDefinition definition = familyParameter.Definition as InternalDefinition;
                    // Only internal definitions carry a BuiltInParameter; for other definitions
                    // the row keeps its default.
                    if (definition != null)
                        parameterDefValue.BuiltInParameter = definition.BuiltInParameter;
                    // Storage starts as the shared or family entry; for built-in parameters it is
                    // replaced below by the built-in entry, and deletion is turned off.
                    parameterDefValue.StorgeInfo = familyParameter.IsShared ? parameterDefValue.StorgeInfoDataCollection.FirstOrDefault(s => s.ParameterStorgeEnum == ParametersStorgeEnum.SharedParameter) : parameterDefValue.StorgeInfoDataCollection.FirstOrDefault(s => s.ParameterStorgeEnum == ParametersStorgeEnum.FamilyParameter);
                    parameterDefValue.MappingParameter = parameterDefValue.MappingParametersDataCollection.FirstOrDefault(m => m.MappingParameterEnum == MappingParameter.Parametermapping(familyParameter.Id));
                    parameterDefValue.IsSelected = false;
                    // ElementIdValue keeps the full long id, while ParameterId holds the same
                    // value through ToInt.
                    parameterDefValue.ElementIdValue = familyParameter.Id.Value;
                    parameterDefValue.IsDeletable = true;
                    parameterDefValue.Instance = familyParameter.IsInstance;
                    parameterDefValue.IsSharedParameter = familyParameter.IsShared;
                    parameterDefValue.IsReadOnly = familyParameter.IsReadOnly;
                    // The GUID is read from the family parameter only for rows whose
                    // IsSharePartial is set.
                    if (parameterDefValue.IsSharePartial)
                    {
                        ParameterInfo parameterInfo = parameterDefValue;
                        Guid guid = familyParameter.GUID;
                        parameterInfo.GuidString = guid.ToString();
                    }
                    parameterDefValue.ParameterId = (int)familyParameter.Id.Value;
                    if (parameterDefValue.IsBuiltInParameter)
                    {
                        parameterDefValue.IsDeletable = false;
                        parameterDefValue.StorgeInfo = parameterDefValue.StorgeInfoDataCollection.FirstOrDefault(w => w.ParameterStorgeEnum == ParametersStorgeEnum.BuiltIn);
                    }
                    parameterDefValue.IsReporting = familyParameter.IsReporting;
                    // A missing formula becomes an empty string, so the row never holds null here.
                    parameterDefValue.Formula = familyParameter.Formula ?? "";
                    if (familyParameter.StorageType == StorageType.ElementId)
                    {
                        parameterDefValue.ShowInReport = true;
                    }
                    // Family type and category parameters get their category from the built-in
                    // category of their data type. If the session's family type categories lack it, it is
                    // built from the document and appended there, so later lookups find it without the
                    // document.
                    if (familyParameter.Definition.IsFamilyTypeParameter() || familyParameter.Definition.IsCategoryParameter())
                    {
                        ForgeTypeId typeId = familyParameter.Definition.GetDataType();
                        parameterDefValue.CategoryInfo = SessionState.FamilyTypeParamCategories?.FirstOrDefault(c => c.Id == (long)Category.GetBuiltInCategory(typeId));
                        if (parameterDefValue.CategoryInfo == null)
                        {
                            Category category = Category.GetCategory(this.doc, Category.GetBuiltInCategory(typeId));
                            if (category != null)
                            {
                                CategoryInfo categoryInfo = new CategoryInfo
                                {
                                    Name = category.Name,
                                    Id = category.Id.Value,
                                    IsChecked = false
                                };
                                SessionState.FamilyTypeParamCategories?.Add(categoryInfo);
                                parameterDefValue.CategoryInfo = categoryInfo;
                            }
                        }
                        parameterDefValue.ParameterTypeInfo = parameterDefValue.ParameterTypes.FirstOrDefault(t => t.IsFamilyType);
                    }
                    // Values are read for every parameter except family type ones.
                    if (!familyParameter.Definition.IsFamilyTypeParameter())
                    {
                        FamilyParameterValues.Read(this.doc, familyParameter, parameterDefValue);
                    }
                                        parameterDefValue.UpdateState = UpdateStates.Existing;
                    parameterInfoList.Add(parameterDefValue);
                }
            }
            return parameterInfoList;
        }

        /// <summary>
        /// Matches columns by Name and copies only visibility and width. Target columns with no
        /// match are left as they are, source-only columns are ignored, and with duplicate names
        /// the first source column wins.
        /// </summary>
        private void ApplyColumnsToAnother(List<Column> targetColumns, List<Column> sourceColumns)
        {
            foreach (var column in targetColumns)
            {
                Column sourceColumn = sourceColumns.FirstOrDefault(c => c.Name == column.Name);
                if (sourceColumn != null)
                {
                    column.IsVisible = sourceColumn.IsVisible;
                    column.Width = sourceColumn.Width;
                }
            }
        }

        /// <summary>
        /// A row that is not a ParameterInfo is passed on as null. Any exception is logged and the
        /// row is shown, because the result starts as true.
        /// </summary>
        public  bool SearchTextFilter( object o)
        {
            bool flag = true;
            try
            {
                ParameterInfo pi = o as ParameterInfo;
                // The third argument is true only when SearchAll is explicitly unchecked; an
                // indeterminate box counts as searching all.
                flag = this.powerBiFamilyParameterDataModel.FilterParameters(pi, this.SearchBox.Text,
                    this.SearchAllCheck.IsChecked == false);
            }
            catch (Exception ex)
            {
                Svc.Logger.LogError(ex);
            }
            return flag;
        }
        #endregion

        /// <summary>
        /// Uses the row being edited. Name edits are cancelled for built-in and share-partial rows
        /// and Value edits for read-only rows; other columns are never blocked.
        /// </summary>
        private void dgParameters_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var parameterInfo = (e.Row?.Item as ParameterInfo);
            if (parameterInfo != null)
            {
                if (e.Column.SortMemberPath == "ParameterModifiedName")
                {
                    if (parameterInfo !=null && parameterInfo.IsBuiltInParameter || parameterInfo.IsSharePartial)
                    {
                        e.Cancel = true;
                    }
                }
                else if (e.Column.SortMemberPath == "Value" && parameterInfo != null)
                {
                    if (parameterInfo.IsReadOnly)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// The header's type combo refreshes the model's parameter types, then applies pending
        /// edits for the selected row.
        /// </summary>
        private void cmbParamType_DropDownClosed(object sender, EventArgs e)
        {
            this.powerBiFamilyParameterDataModel.RefreshParamTypes(ParamTypeCombo);
            this.RefreshGrid();
        }

        /// <summary>
        /// Initialized on the view's Loaded event, with the model the field holds at that moment.
        /// </summary>
        private void NestedIntances_Loaded(object sender, RoutedEventArgs e)
        {
            this.NestedInstancesView.Initialize(this, powerBiFamilyParameterDataModel);
        }

        private void NestedTypes_Loaded(object sender, RoutedEventArgs e)
        {
            this.NestedTypesView.Initialize(this, powerBiFamilyParameterDataModel);
        }

        /// <summary>
        /// Any combo using this handler returns to its first item. Setting index 0 raises
        /// SelectionChanged again, but the second call leaves the index unchanged, so there is no
        /// loop.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var nestedUnitComboBox = sender as ComboBox;
            if (nestedUnitComboBox != null)
            {
                nestedUnitComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The Families view gets the transfer model, not the Parameters model the nested views
        /// receive.
        /// </summary>
        private void NestedFamilies_Loaded(object sender, RoutedEventArgs e)
        {
            this.FamilyParametersView.BindInitialValues(this.transferParameterDataModel);
        }
    }
}
