/*
 * Code-behind for a panel with a family grid and a parameter grid. The constructor wires selection
 * behaviours and fills the two action combo boxes, and `BindInitialValues` then hands in the
 * shared `TransferParameterModel` that most handlers read. Right-click, context-menu and
 * text-input handlers shape how the parameter grid reacts. Two flags link separate combo-box
 * events: `IsEditingCategories` is set by a mouse press and read when the drop-down closes, and
 * `IsEditingParameterTypes` is set by a key press and read on selection change.
 */
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using Microsoft.Xaml.Behaviors;
using Support;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class FamilyParameters
    {
        /// <summary>
        /// Set on each right-click so `dgFromExchangeParameters_ContextMenuOpening` can tell a
        /// mouse-driven opening from any other; it is cleared there after every check.
        /// </summary>
        bool ItemsRightClicked = false;
        /// <summary>
        /// Null until the first `BindInitialValues` call; later calls keep this instance and ignore
        /// the argument passed in.
        /// </summary>
        TransferParameterModel? TransferParameterModel = null;
        bool IsEditingParameterTypes = false;
        bool IsEditingCategories = false;
        public FamilyParameters()
        {
            
            InitializeComponent();
            // The two behaviours bind by path, with no explicit source, to `SelectedFamilyItems`
            // and `SelectedItems`, so each grid's selection reaches those properties.
            var behFamilies = new AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<FamilyInfo>();
            BindingOperations.SetBinding(behFamilies, AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<FamilyInfo>.SelectedItemsProperty, new Binding("SelectedFamilyItems"));
            Interaction.GetBehaviors(FamilyGrid).Add(behFamilies);
            var behParams = new AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<ParameterInfo>();
            BindingOperations.SetBinding(behParams, AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<ParameterInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
            Interaction.GetBehaviors(ParameterGrid).Add(behParams);

            // The primary box lists the batch actions and the secondary box lists the source
            // actions, both as `CmbBase` items.
            var SourceActions = BatchAction.GetSourceActions();
            PrimaryComboBox.ItemsSource = BatchAction.GetBatchActions().Cast<CmbBase>().ToList();
            SecondaryComboBox.ItemsSource = SourceActions.Cast<CmbBase>().ToList();
        }

        public void BindInitialValues(TransferParameterModel transferParameterModel)
        {
            // On the first call this stores the model and makes it the data context of the panel,
            // the type picker and both header checkboxes, then returns. Every later call only runs
            // `DisposeInitFamilies` on the model already held.
            if (TransferParameterModel == null)
            {
                this.TransferParameterModel = transferParameterModel;
                DataContext = TransferParameterModel;
                DataTypeComboBox.DataContext = transferParameterModel;
                // Index 0 selects the first entry of the data-type header picker.
                DataTypeComboBox.SelectedIndex = 0;
                SelectCheckBox.DataContext = transferParameterModel;
                ToggleCheckBox.DataContext = transferParameterModel;
                return;
            }
            TransferParameterModel.DisposeInitFamilies();
        }

        private void dgFromExchangeParameters_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            GridEditing.HandleCellEditEnding(ParameterGrid, e, TransferParameterModel.SelectedParameters, true);
        }

        private void dgFromExchangeParameters_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            var dataGrid = (sender as DataGrid);
            if (dataGrid != null)
            {
                // Only a grid whose `Tag` converts to 2 is filtered; an untagged grid gives 0 and
                // returns here, and a non-numeric tag string throws. If the sender is not a
                // `DataGrid`, the check is skipped.
                if (Convert.ToInt32(dataGrid.Tag) != 2)
                    return;
            }

            // When this call returns true, the text is marked handled and never reaches the cell
            // editor.
            if (AlneNex.One.ParaManager.UI.Windows.UIHandler.ValidateNumericInput(e.Text, false, Window.GetWindow(this)))
            {
                e.Handled = true;
            }
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any pick in this combo box snaps back to its first item.
            if (sender is ComboBox overrideSharedBox)
            {
                overrideSharedBox.SelectedIndex = 0;
            }
        }

        private void dgFromExchangeParameters_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ItemsRightClicked = true;
            try
            {
                DependencyObject originalSource = (DependencyObject)e.OriginalSource;

                // Walks up the visual tree from the clicked element until it reaches a cell or a
                // column header, or runs out of parents.
                while (originalSource != null && !(originalSource is DataGridCell)
                    && !(originalSource is DataGridColumnHeader))
                    originalSource = VisualTreeHelper.GetParent(originalSource);

                // A click on a header, or on blank area with no cell above it, gets the header
                // menu. A click inside a cell gets the row menu. Both are opened here directly and
                // the event is handled.
                if (originalSource == null || originalSource is DataGridColumnHeader)
                {

                    ParameterGrid.ContextMenu = (ContextMenu)ParameterGrid.FindResource("headerContextMenu");
                    ParameterGrid.ContextMenu.PlacementTarget = ParameterGrid;
                    ParameterGrid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
                else if (originalSource is DataGridCell)
                {

                    ParameterGrid.ContextMenu = (ContextMenu)ParameterGrid.FindResource("rowContextMenu");
                    ParameterGrid.ContextMenu.PlacementTarget = ParameterGrid;
                    ParameterGrid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
            catch (Exception Ex)
            {
                // Any exception in the tree walk, the cast or the resource lookup is logged with
                // the method name instead of propagating.
                SessionState.LoggerInstance.LogError(Ex);
            }
        }

        private void dgFromExchangeParameters_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // An opening not preceded by a right-click, such as one from the keyboard menu key, is
            // cancelled. So is any opening while no parameter row is selected.
            if (!ItemsRightClicked || ParameterGrid.SelectedItems.Count == 0)
            {
                e.Handled = true;
            }
            ItemsRightClicked = false;
        }

        private void dgFromExchangeParameters_Sorting(object sender, DataGridSortingEventArgs e)
        {
            GridEditing.HandleSorting(ParameterGrid, e);
        }

        private void familyParameters_Loaded(object sender, RoutedEventArgs e)
        {
            // Gets the view model for the window hosting this panel before signalling that the
            // panel is loaded.
            BindInitialValues(TransferModelOf(Window.GetWindow(this)));
            UpdateLayout();
        }

        private void cmbWsChooseDataType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            IsEditingParameterTypes = true;
        }

        private void cmbWsChooseDataType_DropDownClosed(object sender, EventArgs e)
        {
            // Acts only when a mouse press on a type combo set the flag first; the flag is cleared
            // at the end in every case.
            if (IsEditingCategories)
            {
                if (sender is ComboBox senderBox)
                {
                    // Applies the chosen type to all selected rows. `selectedParams` below is a
                    // deferred query, so it is evaluated after this override and again by each
                    // loop, against the selection at that moment.
                    TransferParameterModel.ChangeBindingByProperty(ParameterGrid.SelectedItems.Cast<ParameterInfo>().ToList(), senderBox);
                    var selectedParams = ParameterGrid.SelectedItems.Cast<ParameterInfo>().Where(a => a.ChoosedParameterType.IsFamilySpecific);
                    // The category dialog opens only if at least one selected row now has a
                    // family-specific type.
                    if (selectedParams.Any())
                    {
                        var FamilyCategories = new FamilyTypeCategoriesWindow();
                        if (FamilyCategories.ShowDialog() == true)
                        {
                            // On OK, every family-specific row gets the dialog's categories. Its
                            // type then takes that category's type id. `SetCategory` must run
                            // first because the type id is read from `param.Category`.
                            foreach (var param in selectedParams)
                            {
                                param.SetCategory(FamilyCategories.Cats);
                                param.ChoosedParameterType.CategoryTypeId = Autodesk.Revit.DB.Category.GetBuiltInCategoryTypeId((BuiltInCategory)param.Category.Id).TypeId;
                            }
                        }
                        else
                        {
                            // On cancel, only rows that still have no category receive the
                            // dialog's `Cats` and its type id; rows that already have one
                            // keep it.
                            foreach (ParameterInfo param in selectedParams)
                            {
                                if (param.Category == null)
                                {
                                    param.SetCategory(FamilyCategories.Cats);
                                    param.ChoosedParameterType.CategoryTypeId = Autodesk.Revit.DB.Category.GetBuiltInCategoryTypeId((BuiltInCategory)param.Category.Id).TypeId;
                                }
                            }
                        }
                    }
                }
            }
            IsEditingCategories = false;
        }
        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only after a key press in the type combo, so mouse-driven changes are left to
            // the drop-down-closed handler.
            if (IsEditingParameterTypes)
            {
                if (sender is ComboBox cmbBox)
                {
                    if (cmbBox.IsFocused)
                        return;
                    if (cmbBox.DataContext is ParameterInfo ParameterInfo)
                    {
                        var CurrentItem = cmbBox.SelectedItem as ParameterTypeInfo;
                        if (CurrentItem != null)
                        {

                            // Matches the picked type by name against the full type list; when
                            // names repeat, the first match wins.
                            var NamesParametersTypeInfo = ParameterTypeInfo.ParameterTypeInfos.FirstOrDefault(pp => pp.Name == CurrentItem.Name);
                            if (NamesParametersTypeInfo?.HasNoSpecificCategories == true)
                            {
                                // A type with no specific categories gives an uncategorised row
                                // the first built-in category and its type id, as in
                                // the drop-down-closed path.
                                if (ParameterInfo.Category == null)
                                {
                                    var First = SessionState.FamilyTypeParamCategories?.FirstOrDefault();
                                    ParameterInfo.SetCategory(First);
                                    ParameterInfo.ChoosedParameterType.CategoryTypeId = Autodesk.Revit.DB.Category.GetBuiltInCategoryTypeId((BuiltInCategory)ParameterInfo.Category.Id).TypeId;
                                }
                            }
                            // The flag is cleared only when the selected item is a
                            // `ParameterTypeInfo`; otherwise it stays set for the next selection
                            // change.
                            IsEditingParameterTypes = false;
                        }
                    }
                }
            }
        }

        private void ParamTypePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marks a mouse-started edit so that closing the drop-down applies the category logic.
            if (sender is ComboBox)
            {
                IsEditingCategories = true;
            }
        }
    }
}
