/*
 * Lets the user choose which sheet parameters are used, with both lists bound to the view model's
 * AvailableParamsCollectionView and UsedParamsCollectionView, which its WindowLoadedCmd fills when
 * the window loads; OK runs its ApplyChangesCmd and returns the choice through DialogResult. The
 * view model can come through the constructor or later through ISheetsParameterManager.DataContext.
 * Init then attaches behaviors that copy each list's selection into SelectedAvailableParams and
 * SelectedUsedParams. Both lists share one key handler, and the fields hold its type-ahead state
 * per window; MatchesKeyBuffer tests a parameter name against the typed text.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;

using AlneNex.One.SheetGen.UI.Behaviors;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.ViewModels;

namespace AlneNex.One.SheetGen
{
    public partial class SheetsParameters :  AlneNex.One.Commons.WindowControl.AlneNexWindow, ISheetsParameterManager
    {
        DateTime lastPressedKeyTime_NotShortCut;
        string keyBuffer_NotShortCut;
        Key lastPressedKey                                     = Key.None;
        ListBox activeListBox;
        List<SelectionParameter> activeListItems;
 
        #region == ctor ==  
        public SheetsParameters()
        {
            InitializeComponent();
            this.setupWindow();
        }

        /// <summary>
        /// InitializeComponent comes first because it builds the named controls, and the view model
        /// is assigned before setupWindow runs.
        /// </summary>
        public SheetsParameters(IParametersWindowViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
            this.setupWindow();            
        }
        #endregion


        /// <summary>
        /// Both behaviors always use SelectionParameter, whatever the view model type. Each binding
        /// has only a path, so it resolves against the data context.
        /// </summary>
        public void Init()
        {
            var usedParamBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();
            var availableParamBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();
            BindingExpressionBase availableBinding = BindingOperations.SetBinding(availableParamBehavior, AlneNex.One.UIBehaviours.Behaviors.ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty, new Binding("SelectedAvailableParams"));
            BindingExpressionBase usedBinding = BindingOperations.SetBinding(usedParamBehavior, AlneNex.One.UIBehaviours.Behaviors.ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty, new Binding("SelectedUsedParams"));
            Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(AvailableParamsList).Add(availableParamBehavior);
            Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(UsedParamsList).Add(usedParamBehavior);
        }        

        private void btnPopUpCancel_Click(object sender, RoutedEventArgs e)
        {
            // A false result makes ShowDialog return false to the caller.
            this.DialogResult = false;
            this.Close();
        }

        private void btnPopUpOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        #region == [ IWindow ] ==
        Nullable<bool> ISheetsParameterManager.ShowDialog()
        {
            return base.ShowDialog();
        }

        object ISheetsParameterManager.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }

        Window ISheetsParameterManager.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }        
        #endregion

        /// <summary>
        /// Case-insensitive prefix test against the typed buffer: with the buffer "sh", "Sheet
        /// Number" matches and "Title" does not.
        /// </summary>
        private bool MatchesKeyBuffer(SelectionParameter parameter)
        {
            return parameter.Name.StartsWith(keyBuffer_NotShortCut, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
