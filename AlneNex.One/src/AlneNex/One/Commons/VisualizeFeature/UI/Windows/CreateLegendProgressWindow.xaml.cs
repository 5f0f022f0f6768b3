/*
 * Shows the progress of legend drawing that runs through a Revit external event. Once the window
 * has rendered, it builds a VisualizationExternalEvent from the stored document, window handles,
 * scale, style flag and logger, queues it on the add-in's shared external event and raises it.
 * ReadProgress callbacks update the bar through the dispatcher. TaskFinished raises a further
 * LegendExportationTask event and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.VisualizeFeature.Tasks;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using Support;

namespace AlneNex.One.Commons.VisualizeFeature.UI.Windows
{
    public partial class CreateLegendProgressWindow
    {
        #region Fields

        private readonly UIDocument _uidoc;
        private readonly View _updatedLegend;
        private readonly CreationMode _mode;
        private readonly string _pluginName;
        private readonly int _scale;
        private readonly bool _isCustomStyle;
        private ICustomLogger _logger;
        private List<DrawingInput> _drawingInputs;
        private string _viewName;

        #endregion

        public CreateLegendProgressWindow(UIDocument uidoc, CreationMode mode, View updatedLegend, int viewScale, string pluginName, bool isCustomStyle, ICustomLogger customLogger)
            : base()
        {
            _uidoc = uidoc;
            _updatedLegend = updatedLegend;
            _mode = mode;
            _pluginName = pluginName;
            _scale = viewScale;
            _isCustomStyle = isCustomStyle;
            _logger = customLogger;
            InitializeComponent();
            // Only Update and Create set a status line; any other mode leaves the text empty.
            switch (mode)
            {
                case CreationMode.Update:
                    statusText.Text = LangDictCommon.UpdatingLegend;
                    break;

                case CreationMode.Create:
                    statusText.Text = LangDictCommon.CreatingLegend;
                    break;
            }
        }

        #region Properties

        /// <summary>
        /// The drawing models that depicts the application
        /// </summary>
        public List<DrawingInput> DrawingInputs
        {
            get => _drawingInputs;
            set => _drawingInputs = value;
        }

        /// <summary>
        /// The name of the legend view
        /// </summary>
        public string ViewName
        {
            get => _viewName;
            set => _viewName = value;
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Work starts on ContentRendered instead of in the constructor, so the window is already
        /// on screen when the external event is raised; the transaction name is the plugin name
        /// plus "_CreateLegend".
        /// </summary>
        private void wndParameterProgres_ContentRendered(object sender, EventArgs e)
        {
            var legendCopier = new VisualizationExternalEvent(_uidoc, DrawingInputs, ViewName, _scale, _isCustomStyle, _logger);
            legendCopier.SetName(_pluginName + "_CreateLegend");
            legendCopier.UpdatedLegendView = _updatedLegend;
            legendCopier.ReadProgress += UpdateUI;
            legendCopier.TaskFinished += () =>
            {
                ExternalEvent.Create(new LegendExportationTask()).Raise();
                Close();
            };
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, legendCopier);
            RevitApplication.EventHandler.Raise();
        }

        #endregion

        #region UI

        private delegate void ProgressUpdateHandler(int percent);

        private void UpdateUI(int percent)
        {
            ProgressUpdateHandler rateDelegate = UpdateProgress;
            // Dispatcher.Invoke runs UpdateProgress synchronously on the window's thread, so the
            // caller waits until the bar and label show the new value.
            Dispatcher.Invoke(rateDelegate, percent);
            // An empty action invoked at Background priority returns only after higher-priority
            // dispatcher work, such as layout and rendering, has run, which lets the bar repaint
            // while the caller keeps the thread busy.
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        private void UpdateProgress(int percent)
        {
            progressBar.Value = percent;
            percentLabel.Content = $"{LangDictCommon.CreatingLegend} {percent}%";
        }

        #endregion

        private void wndParameterProgres_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the label at 0% before the first progress report arrives.
            percentLabel.Content = $"{LangDictCommon.CreatingLegend} 0%";
        }
    }
}
