/*
 * Code-behind for the rules dialog: it attaches a selection behavior to each parameter list box so
 * the selected items of both lists reach the view model, takes that view model through
 * SetViewModel as the DataContext, and filters the number box so typed text holds only digits.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.UI.Behaviors;
using AlneNex.One.ReOrdering.UI.Base;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    public partial class RulesWindow : AlneNexWindow, ICreateRule
    {
        public RulesWindow()
        {
            InitializeComponent();
            ReOrderingManager.Logger.Enter();

            var usedParametersItemsBehavior = new ParametersListBoxSelectionBehavior<CustomValue>();
            var availableParametersItemsBehavior = new ParametersListBoxSelectionBehavior<CustomValue>();

            // Both bindings carry only a path and no source, so they fill only once SetViewModel
            // supplies a context exposing SelectedUsedParams and SelectedAvailableParams.
            BindingOperations.SetBinding(
                usedParametersItemsBehavior,
                ParametersListBoxSelectionBehavior<CustomValue>.SelectedItemsProperty,
                new Binding("SelectedUsedParams")
            );

            BindingOperations.SetBinding(
                availableParametersItemsBehavior,
                ParametersListBoxSelectionBehavior<CustomValue>.SelectedItemsProperty,
                new Binding("SelectedAvailableParams")
            );

            Interaction.GetBehaviors(UsedParamsListBox).Add(usedParametersItemsBehavior);
            Interaction.GetBehaviors(AvailableParamsListBox).Add(availableParametersItemsBehavior);

            ReOrderingManager.Logger.Exit();
        }
        public void SetViewModel(ICreateRuleViewModel vm)
        {
            DataContext = vm;
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled drops the keystroke whenever the typed text contains any non-digit,
            // so "7" gets through while "-", "." or "a" are discarded.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
