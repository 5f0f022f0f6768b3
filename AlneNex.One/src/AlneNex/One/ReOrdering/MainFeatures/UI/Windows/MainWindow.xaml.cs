/*
 * Hosts the category and instance list window. The constructor attaches a selection behavior to
 * the grid and builds the view model, which gets a back-reference to the window. The handlers pass
 * check-all clicks to the view model, keep opened expanders in view, sort one column with a custom
 * comparer and run the apply step while the window is hidden. Closing the window also closes
 * the manual-ordering window and clears or resets ParameterCache2, CategorySorting and CategoryState2.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.ReOrdering.UI.Behaviors;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.MainFeatures.UI.Windows;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow
{
    private readonly MainWindowViewModel _viewModel;

    /// <summary>
    /// Reads the document's category tree and opens the window on it. The dialogs are registered
    /// first. Categories holding preselected elements are checked, and so are those elements'
    /// rows.
    /// </summary>
    public static MainWindow Create(UIDocument uiDocument, Autodesk.Revit.DB.Document document)
    {
        new StartUp().ConfigureServices();
        var entryPoint = new TempEntryPoint(uiDocument);
        var categories = entryPoint.GetCategoriesWithChildren(document);
        var selected = new HashSet<long>(uiDocument.Selection.GetElementIds().Select(id => id.Value));
        foreach (var category in categories)
        {
            foreach (var instance in category.Instances.Where(i => selected.Contains(i.Id)))
            {
                instance.IsSelected = true;
                category.IsChecked = true;
            }
        }

        var window = new MainWindow(categories);
        AppState.MainWindow = window;
        return window;
    }

    /// <summary>
    /// Visibility of the window's communication area.
    /// </summary>
    public Visibility CommunicationVisibility { get; set; }

    /// <summary>
    /// Visibility of the window's settings button.
    /// </summary>
    public Visibility SettingsVisibility { get; set; }

    public MainWindow(List<InstanceCategory> instanceCategories)
    {
        InitializeComponent();

        var behavior = new InstancesSelectionBehavior();
        // The behavior's SelectedItems is bound by path to the view model's SelectedItems before
        // the behavior is added to InstancesGrid.
        BindingOperations.SetBinding(behavior, DataGridSelectionBehavior<Instance>.SelectedItemsProperty,
            new Binding(nameof(MainWindowViewModel.SelectedItems)));
        Interaction.GetBehaviors(InstancesGrid).Add(behavior);

        Title = "";

        // The same instance is kept in _viewModel so the event handlers can reach it.
        DataContext = _viewModel = new(instanceCategories)
        {
            Window = this
        };
        Closed += MainWindow_Closed;

        CommunicationVisibility = Visibility.Collapsed;
        SettingsVisibility = Visibility.Collapsed;
    }

    private void MainWindow_Closed(object? sender, EventArgs e)
    {
        _viewModel.CloseManualOrderer();
        ParameterCache2.Clear();
        CategorySorting.Reset();
        CategoryState2.Reset();
    }

    private void CheckAllElements_Click(object sender, RoutedEventArgs e)
    {
        var chkBoxSender = (CheckBox)e.Source;
        // An indeterminate (null) header state is turned into false before the view model checks
        // the elements.
        if (chkBoxSender.IsChecked is null)
        {
            chkBoxSender.IsChecked = false;
        }
        _viewModel.CheckElements();
    }

    private async void Button_Click(object sender, RoutedEventArgs e)
    {
        // The window stays hidden while UpdateDataAsML and then Apply are awaited, and it shows
        // again only after both complete.
        this.Visibility = Visibility.Collapsed;

        await UpdateDataAsML();

        await _viewModel.Apply();

        Visibility = Visibility.Visible;
    }

    private void exFamilyExpander_Expanded(object sender, RoutedEventArgs e)
    {
        // TranslatePoint gives the border's top relative to the scroll viewer, and adding it to
        // the current offset brings the border to the top. For example, offset 100 and Y 40 scroll
        // to 140.
        Point elmObtainingPos = FamilyBorder.TranslatePoint(new Point(0, 0), ContentScrollViewer);
        ContentScrollViewer.ScrollToVerticalOffset(ContentScrollViewer.VerticalOffset + elmObtainingPos.Y);
    }

    private void exTypeExpander_Expanded(object sender, RoutedEventArgs e)
    {
        Point elmObtainingPos = TypeBorder.TranslatePoint(new Point(0, 0), ContentScrollViewer);
        ContentScrollViewer.ScrollToVerticalOffset(ContentScrollViewer.VerticalOffset + elmObtainingPos.Y);
    }

    private void exFamilyExpander_Collapsed(object sender, RoutedEventArgs e)
    {
        // Scrolls back to the top only when neither expander is still open.
        if (!FamilyExpander.IsExpanded && !TypeExpander.IsExpanded)
        {
            ContentScrollViewer.ScrollToTop();
        }
    }

    private void exTypeExpander_Collapsed(object sender, RoutedEventArgs e)
    {
        if (!FamilyExpander.IsExpanded && !TypeExpander.IsExpanded)
        {
            ContentScrollViewer.ScrollToTop();
        }
    }

    private void dgInstances_Sorting(object sender, DataGridSortingEventArgs e)
    {
        var dataView = (ListCollectionView)CollectionViewSource.GetDefaultView(InstancesGrid.ItemsSource);
        if (e.Column is not null)
        {
            // Only the column at display index 5 is sorted here. A click while it is ascending
            // sets InstanceParameterComparer(false) and Descending. Any other state, including
            // null on the first click, sets InstanceParameterComparer(true) and Ascending. Marking
            // the event handled stops the grid's own sort.
            if (e.Column.DisplayIndex == 5)
            {
                if (e.Column.SortDirection == ListSortDirection.Ascending)
                {
                    dataView.CustomSort = new InstanceParameterComparer(false);
                    e.Column.SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    dataView.CustomSort = new InstanceParameterComparer(true);
                    e.Column.SortDirection = ListSortDirection.Ascending;
                }

                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Ends any edit in the instance grid, so the apply step sees the values typed.
    /// </summary>
    private Task UpdateDataAsML()
    {
        InstancesGrid.CommitEdit(DataGridEditingUnit.Row, true);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The license result is ignored, and the communication area is always collapsed.
    /// </summary>

    protected override void ApplyLicense(bool isLicenseValid) => CommunicationVisibility = Visibility.Collapsed;

    private void mainWindow_Loaded(object sender, RoutedEventArgs e)
    {
        // Resource references let both toggle captions follow their resources when the resources
        // change.
        IsolateToggleButton.SetResourceReference(LeftStripToggleButton.ButtonContentProperty, "RO-IsolateSelection");
        IsolateToggleButton.SetResourceReference(LeftStripToggleButton.ToggleContentProperty, "RO-UnisolateSelection");
    }
}
