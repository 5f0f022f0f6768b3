/*
 * Hosts the revisions grid. The constructor sets a revisions view model built from the main window
 * as DataContext and attaches a selection behavior whose SelectedItems binds to SelectedSheets.
 * Right-clicks walk up the visual tree from the clicked element to pick which context menu to
 * open, and combo boxes snap back to their first item after use. RefreshGrid re-reads the grid's
 * ItemsSource binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using AlneNex.One.SheetGen.UI.Behaviors;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.One.SheetGen.Windows.WindowControls;

namespace AlneNex.One.SheetGen.UI.Controls;

public partial class RevisionControl
{
    public RevisionControl(MainWindow mainWindow)
    {
        this.InitializeComponent();
        this.DataContext = new RevisionsControlViewModel(mainWindow);
        var sheetsInfoSelectionBehavior = new SheetsInfoSelectionBehavior();
        var dataBindingExpressionBase = BindingOperations.SetBinding(sheetsInfoSelectionBehavior, global::AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<SheetInfo>.SelectedItemsProperty, new Binding("SelectedSheets"));
        // Adding the behavior to the grid's behavior collection attaches it to RevisionsGrid.
        Interaction.GetBehaviors(RevisionsGrid).Add(sheetsInfoSelectionBehavior);

        // Starts the view-set combo on its first item, the same index it returns to after each
        // drop-down close.
        this.ViewSetComboBox.SelectedIndex = 0;
    }

    public void RefreshGrid()
    {
        // Pulls ItemsSource again from its bound source; if ItemsSource is not bound, the
        // expression is null and nothing happens.
        BindingOperations.GetBindingExpression(RevisionsGrid, ItemsControl.ItemsSourceProperty)?.UpdateTarget();
    }

    private void cmbWsChooseRevision_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ComboBox cmbWsChooseRevision)
        {
            // Any pick in a row's revision combo is reset to index 0. The reset raises
            // SelectionChanged once more, finds index 0 already set and changes nothing.
            cmbWsChooseRevision.SelectedIndex = 0;
        }
    }

    private void CmbWsChooseRevision_DropDownClosed(object sender, EventArgs e)
    {
        this.ValidateBindingAndItem();
    }

    private void DataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        var parent = e.OriginalSource as DependencyObject;

        while (parent != null && parent is not DataGridCell)
        {
            parent = VisualTreeHelper.GetParent(parent);
        }

        if (parent is DataGridCell)
        {
            this.RevisionsGrid.ContextMenu.Visibility = Visibility.Collapsed;
            return;
        }

        var isClickedOnCell = (e.OriginalSource as DependencyObject).GetParentOfType<DataGridRow>() != null;
        if (!isClickedOnCell)
        {
            this.RevisionsGrid.ContextMenu.Visibility = Visibility.Collapsed;
            return;
        }

        this.RevisionsGrid.ContextMenu.Placement = PlacementMode.MousePoint;
        this.RevisionsGrid.ContextMenu.HorizontalOffset = 0;
        this.RevisionsGrid.ContextMenu.VerticalOffset = 0;
        this.RevisionsGrid.ContextMenu.Visibility = Visibility.Visible;
    }

    private void cmbSheetAndViewSet_DropDownClosed(object sender, EventArgs e)
    {
        this.ViewSetComboBox.SelectedIndex = 0;
    }

    private void revisionControl_Loaded(object sender, RoutedEventArgs e)
    {
        Support.Holder1924.InitializeViewModel(Support.SharedInstance131.GetViewModel(Window.GetWindow(this)));
        Support.StaticHolder054.NotifyLoaded(this);
    }

    private void dgRevisions_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        try
        {
            var parent = e.OriginalSource as DependencyObject;

            // Stops at the first column header or cell above the clicked element, or at null when
            // the tree runs out.
            while (parent != null && parent is not DataGridColumnHeader && parent is not DataGridCell)
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            // A cell hit and a click on neither (for example empty grid space) both open the menu
            // keyed headerContextMenu; a header hit opens rowContextMenu.
            if (parent == null || parent is DataGridCell)
            {
                this.RevisionsGrid.ContextMenu = (ContextMenu)this.RevisionsGrid.FindResource("headerContextMenu");
                this.RevisionsGrid.ContextMenu.PlacementTarget = this.RevisionsGrid;
                this.RevisionsGrid.ContextMenu.IsOpen = true;
                // Marks the click handled so it stops bubbling to handlers further up the tree.
                e.Handled = true;
            }
            else if (parent is DataGridColumnHeader)
            {
                this.RevisionsGrid.ContextMenu = (ContextMenu)this.RevisionsGrid.FindResource("rowContextMenu");
                this.RevisionsGrid.ContextMenu.PlacementTarget = this.RevisionsGrid;
                this.RevisionsGrid.ContextMenu.IsOpen = true;
                e.Handled = true;
            }
        }
        catch (Exception exception)
        {
            // Failures such as a missing resource key or a failed cast are logged instead of
            // escaping the event handler.
            Support.Holder1654.LogError(Support.LogProvider.Logger, exception);
        }
    }
}
