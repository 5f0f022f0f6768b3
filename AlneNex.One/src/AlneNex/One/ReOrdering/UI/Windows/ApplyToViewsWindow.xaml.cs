/*
 * Lets the user pick views in a grid, either to apply row colours or to reset them, with one
 * window serving both modes. The caller sets IsReset and Instances and then shows the window. When
 * the content first renders, IsReset decides which view model becomes the DataContext. The header
 * check box sends its state to whichever view model is active.
 */
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.ReOrdering.UI.Behaviors;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    public partial class ApplyToViewsWindow : AlneNexWindow, IApplyToViewsWindow
    {
        /// <summary>
        /// Chooses reset mode over apply mode. It is read at first render and by the check-all
        /// handler, so it must be set before the window renders.
        /// </summary>
        private bool _isResetSelected;
        private IEnumerable<Instance> _selectedInstance;
        public ApplyToViewsWindow()
        {
            ReOrderingManager.SetWindowOwner(this);
            InitializeComponent();
            ReOrderingManager.Logger.Enter();
            // The behavior is built in code after InitializeComponent because ViewsGrid only
            // exists once the markup is loaded; its selected items are bound by the path
            // SelectedViews.
            var selectionBehavior = new ViewsSelectionBehavior();
            BindingOperations.SetBinding(selectionBehavior, DataGridSelectionBehavior<ViewElement>.SelectedItemsProperty, new Binding("SelectedViews"));
            Interaction.GetBehaviors(ViewsGrid).Add(selectionBehavior);
            ReOrderingManager.Logger.Exit();
        }

        public bool IsReset { get => _isResetSelected; set => _isResetSelected = value; }
        public System.Collections.Generic.IEnumerable<Instance> Instances { get => _selectedInstance; set => _selectedInstance = value; }


        public void SetViewModel(object vm)
        {
            DataContext = vm;
        }

        private void CheckAllBox_OnClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // The cast matches the view model that first render created for the same flag, so
                // the two branches must stay in step with wndViews_ContentRendered.
                if (_isResetSelected)
                {
                    (DataContext as ResetColorsViewsViewModel).SelectAllViews(checkBox.IsChecked.Value);
                }
                else
                {
                    (DataContext as ApplyToViewsViewModel).SelectAllViews(checkBox.IsChecked.Value);
                }
            }

        }

        private void wndViews_ContentRendered(object sender, System.EventArgs e)
        {
            if (_isResetSelected)
            {
                // This replaces any view model passed through SetViewModel. The reset model gets
                // only this window, while the apply model also gets the instances to colour.
                DataContext = new ResetColorsViewsViewModel(this);
                ApplyButton.Content = LangDictCommon.Cancel;
            }
            else
            {
                DataContext = new ApplyToViewsViewModel(Instances, this);
            }
        }
    }
}
