/*
 * Lets the user pick, from a grid backed by ApplyToViewsViewModel, the views that receive colours
 * or have them reset. A ViewsSelectionBehavior binds the grid's selected items to SelectedViews.
 * The header check box ticks or clears every row through the view model.
 */
#nullable enable
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Behaviours;
using AlneNex.One.OneFilter.VisualizeFeature.Utilities;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;

/// <summary>
/// Interaction logic for ApplyToViewsWindow.xaml
/// </summary>
public partial class ApplyToViewsWindow
{
    private readonly bool _reset;
    public ApplyToViewsWindow(UIDocument uiDoc, IEnumerable<ElementsCollection> collections, bool reset = false)
    {
        InitializeComponent();
        var bhv = new ViewsSelectionBehavior();
        // The binding names only the path SelectedViews, which the view model assigned as
        // DataContext below provides.
        BindingOperations.SetBinding(bhv, AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<ViewElement>.SelectedItemsProperty, new Binding("SelectedViews"));
        Interaction.GetBehaviors(this.viewsGrid).Add(bhv);
        _reset = reset;
        if (_reset)
        {
            applyButton.Content = Constants.VisualizeButtonMessages.ResetButtonContent;
            applyButton.MaxWidth = 120d;
        }

        DataContext = new ApplyToViewsViewModel(uiDoc,collections,this, _reset);
    }

    private void CheckAllBox_OnClick(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkBox)
        {
            var viewModel = this.DataContext as ApplyToViewsViewModel;
            // Passes the header box's new checked state to every row; without an
            // ApplyToViewsViewModel as DataContext, the click does nothing.
            viewModel?.SelectAllViews(checkBox.IsChecked.Value);
        }
    }

}
