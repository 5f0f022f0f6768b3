/*
 * Creates the dialog's view model from the Revit document and element containers, then gives each
 * parameter list box a selection behavior whose selected items are bound to the view model's
 * matching collection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.UI.Behaviours;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.OneFilter.ContainsFeature.UI.Windows;

public partial class ValueBuilderWindow : AlneNexWindow
{
    public ValueBuilderWindow(Autodesk.Revit.DB.Document doc, IEnumerable<ElementsContainer> containers)
    {
        // Set before InitializeComponent so the XAML bindings find the view model when they first
        // evaluate.
        DataContext = new ValueBuilderViewModel(doc, containers);
        
        #region Init UI
        InitializeComponent();
        // Each list box gets its own behavior instance, because a behavior attaches to only one
        // element.
        var selectedUsedParamsBehavior = new ParametersListBoxSelectionBehavior();
        var selectedAvailableParamsBehavior = new ParametersListBoxSelectionBehavior();
        BindingOperations.SetBinding(
            selectedUsedParamsBehavior,
            ListBoxSelectionBehavior<ParameterViewModel>.SelectedItemsProperty,
            new Binding("SelectedUsedParams")
        );
        BindingOperations.SetBinding(
            selectedAvailableParamsBehavior,
            ListBoxSelectionBehavior<ParameterViewModel>.SelectedItemsProperty,
            new Binding("SelectedAvailableParams")
        );
        // This runs after InitializeComponent, which creates the named list boxes.
        Interaction.GetBehaviors(UsedParamsListBox).Add(selectedUsedParamsBehavior);
        Interaction.GetBehaviors(AvailableParamsListBox).Add(selectedAvailableParamsBehavior);
        #endregion
    }

    private void wndValBuilder_Closing(object sender, CancelEventArgs e)
    {
        // Cancelling keeps the window object and its view model for the next show.
        e.Cancel = true;
        Visibility = Visibility.Hidden;
    }
}
