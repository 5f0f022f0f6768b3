/*
 * Code-behind for the level-wise selection window. It receives the point clouds to work on and
 * passes them to a new LevelwiseSelectionViewModel, which becomes the binding source and gets a
 * CloseAction that closes the window. Before the view model is built, it stores
 * ActiveDocumentHandler.Instance in PluginContext.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.PointKit.ViewModels;

using AlneNex.One.Commons;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Revit.Extensions;
using Support;

namespace AlneNex.One.PointKit.UI.Windows
{
    public partial class LevelwiseSelectionWindow : AlneNexWindow
    {

        /// <summary>
        /// The list is only handed on to the view model; the window itself does not read it.
        /// </summary>
        public LevelwiseSelectionWindow(List<PointCloudInstance> pointCloudInstance)
        {
            LoggerInstance = PluginContext.LoggerInstance;
            InitializeComponent();
            PluginContext.LoggerInstance.Enter();
            PluginName = PluginContext.PluginName;
            PluginVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Assigned before the view model is created, so the handler is already in
            // PluginContext when that constructor runs.
            PluginContext.CurrentActiveDocumentHandler = ActiveDocumentHandler.Instance;
            LevelwiseselectionConfigurationsVM = new LevelwiseSelectionViewModel(pointCloudInstance);
            DataContext = LevelwiseselectionConfigurationsVM;
            LevelwiseselectionConfigurationsVM.CloseAction = CloseWindow;
            PluginContext.LoggerInstance.Exit();
        }

        public LevelwiseSelectionViewModel LevelwiseselectionConfigurationsVM { get; set; }

        private void CloseWindow()
        {
            Close();
        }

    }
}
