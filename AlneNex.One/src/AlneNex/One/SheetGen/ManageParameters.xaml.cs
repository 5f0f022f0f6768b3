/*
 * Hosts the dialog for moving parameters between an available list and a used list, and exposes it
 * through IParameterManager so callers can set the owner and data context, open it modally and
 * read the result. Init must run once after the data context is assigned; it attaches selection
 * behaviors that mirror each list's multi-selection into the view model's SelectedAvailableParams
 * and SelectedUsedParams. The item type of those behaviors follows the view model: revision
 * parameters for a revision view model, selection parameters otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.One.SheetGen.UI.Behaviors;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.ViewModels;

namespace AlneNex.One.SheetGen
{
    public partial class ManageParameters : AlneNex.One.Commons.WindowControl.AlneNexWindow, IParameterManager
    {
        public ManageParameters()
                             {
            InitializeComponent();
        }

        /// <summary>
        /// Reads DataContext to pick the item type, so call it after the view model is set; a null
        /// context fails the type test and takes the SelectionParameter branch. Each call attaches
        /// one more pair of behaviors to the two lists.
        /// </summary>
        public void Init()
        {
            if (this.DataContext is IRevisionParametersWindowViewModel)
            {
                var usedParamBehavior = new ParametersListBoxSelectionBehavior<RevisionParameter>();
                var availableParamBehavior = new ParametersListBoxSelectionBehavior<RevisionParameter>();
                BindingExpressionBase availableBinding = BindingOperations.SetBinding(availableParamBehavior, ListBoxSelectionBehavior<RevisionParameter>.SelectedItemsProperty, new Binding("SelectedAvailableParams"));
                BindingExpressionBase usedBinding = BindingOperations.SetBinding(usedParamBehavior, ListBoxSelectionBehavior<RevisionParameter>.SelectedItemsProperty, new Binding("SelectedUsedParams"));
                Interaction.GetBehaviors(AvailableParamsList).Add(availableParamBehavior);
                Interaction.GetBehaviors(UsedParamsList).Add(usedParamBehavior);
            }
            else
            {
                var usedParamBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();
                var availableParamBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();
                BindingExpressionBase availableBinding = BindingOperations.SetBinding(availableParamBehavior, ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty, new Binding("SelectedAvailableParams"));
                BindingExpressionBase usedBinding = BindingOperations.SetBinding(usedParamBehavior, ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty, new Binding("SelectedUsedParams"));
                Interaction.GetBehaviors(AvailableParamsList).Add(availableParamBehavior);
                Interaction.GetBehaviors(UsedParamsList).Add(usedParamBehavior);
            }
        }

        private void BtnPopUpOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void BtnPopUpCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Scrolls by the raw wheel delta. One notch up gives a Delta of 120, so an offset of 300
        /// becomes 180. Marking the event handled stops nested controls from scrolling as well.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
         {
            ScrollViewer? scrollviewer = sender as ScrollViewer;
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        #region == [ IWindow ] ==
        /// <summary>
        /// Forwards to the base window, so callers that hold only the interface still get the usual
        /// modal result.
        /// </summary>
        Nullable<bool> IParameterManager.ShowDialog()
        {
            return base.ShowDialog();
        }

        object IParameterManager.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }

        Window IParameterManager.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }
        #endregion
    }
}
