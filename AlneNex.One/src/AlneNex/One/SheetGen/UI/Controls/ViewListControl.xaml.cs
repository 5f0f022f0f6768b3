/*
 * Code-behind for the sheet list screen. The constructor gives the control its view model and
 * attaches a selection behavior that links the grid's selected rows to SelectedSheets. A
 * right-click handler decides whether the grid's own context menu may show. The Loaded handler
 * initializes the window's view model once the control sits in a window.
 */
using AlneNex.One.Commons.Logs;
using AlneNex.One.SheetGen.UI.Behaviors;
using AlneNex.One.SheetGen.ViewModels;
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace AlneNex.One.SheetGen.UI.Controls
{
    /// <summary>
    /// Interaction logic for ViewListControl.xaml
    /// </summary>
    public partial class ViewListControl : UserControl
    {
        public ViewListControl(MainWindow mainWindow)
        {
            InitializeComponent();
            Logger.LogMethod();
            this.DataContext = new ViewListControlViewModel(mainWindow);
            var sheetsInfoSelectionBehavior = new SheetsInfoSelectionBehavior();
            // Binds the behavior's SelectedItems to the SelectedSheets path, then adds the
            // behavior to SheetsDataGrid through the Interaction behaviors collection.
            var bindingExpressionBase = BindingOperations.SetBinding(
                sheetsInfoSelectionBehavior, AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<SheetInfo>.SelectedItemsProperty,
                new Binding("SelectedSheets"));
            Interaction.GetBehaviors(SheetsDataGrid).Add(sheetsInfoSelectionBehavior);
            SheetAndViewSetCombo.SelectedIndex = 0;

            Logger.LogMethod();
        }

        private void DataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var depObj = (DependencyObject)e.OriginalSource;

            // iteratively traverse the visual tree
            while (depObj != null && !(depObj is DataGridRow))
            {
                depObj = VisualTreeHelper.GetParent(depObj);
            }

            // The walk up the visual tree stops at a DataGridRow or at the tree root. A click on a
            // row, or a source that is not a UIElement, hides the grid's menu. Only other clicks,
            // such as on empty space below the rows, show it at the mouse point.
            if (depObj is DataGridRow)
            {
                SheetsDataGrid.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }

            if (!((DependencyObject)e.OriginalSource is UIElement))
            {
                SheetsDataGrid.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }
            SheetsDataGrid.ContextMenu.Placement = PlacementMode.MousePoint;
            SheetsDataGrid.ContextMenu.HorizontalOffset = 0;
            SheetsDataGrid.ContextMenu.VerticalOffset = 0;
            SheetsDataGrid.ContextMenu.Visibility = Visibility.Visible;
        }

        private void cmbSheetAndViewSet_DropDownClosed(object sender, EventArgs e)
        {
            // Returning to the first item after every close keeps that item shown, so the combo
            // never stays on the entry just picked.
            SheetAndViewSetCombo.SelectedIndex = 0;
        }

        private void ctrlViews_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded rather than in the constructor because Window.GetWindow finds
            // the hosting window only after the control has been placed in it.
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }
    }
}
