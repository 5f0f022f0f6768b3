/*
 * Opens a window for naming a colour ramp and picking its colours, driven by a
 * NewColorRampViewModel built from the mode, an optional existing ramp and the plugin context.
 * When it closes, its owner window is enabled again and restored to its normal
 * state.
 */
using System;
using System.Windows;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;

namespace AlneNex.One.Commons.VisualizeFeature.UI.Windows
{
    /// <summary>
    /// Interaction logic for NewColorRampWindow.xaml
    /// </summary>
    public partial class NewColorRampWindow : AlneNexWindow
    {
        public NewColorRampWindow(RampPlguinContext plguinContext, NewRampMode mode = NewRampMode.New, ColorRamp ramp = null)
        {
            DataContext = new NewColorRampViewModel(this, mode, ramp, plguinContext);
            InitializeComponent();
        }

        #region events handlers

        private void NewColorRampWindow_Closed(object sender, EventArgs e)
        {
            Owner.IsEnabled = true;
            Owner.WindowState = WindowState.Normal;
        }

        #endregion
    }
}
