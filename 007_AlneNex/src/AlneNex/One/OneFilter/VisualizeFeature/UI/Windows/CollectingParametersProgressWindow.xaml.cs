/*
 * Shows a progress bar and percentage label while element parameters are collected. Callers hand
 * in the elements, parameter view models and failed categories through plain properties over the
 * backing fields. UpdateProgress pushes each percent value onto the window's dispatcher to set the
 * bar and label, then waits for the UI to render before the caller continues.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows
{
    public partial class CollectingParametersProgressWindow : AlneNexWindow
    {
        private IEnumerable<Element> elements;
        private IEnumerable<ParameterViewModel> parameters;
        /// <summary>
        /// Starts as an empty list, so readers get null only if a caller assigns null.
        /// </summary>
        private List<string> failedCategories = new List<string>();

        public CollectingParametersProgressWindow()
        {
            InitializeComponent();
            CommonUtils.ApplyRevitLangIfExist(this);
        }

        public IEnumerable<Element> Elements { get => elements; set => elements = value; }
        public IEnumerable<ParameterViewModel> ParameterViewModel { get => parameters; set => parameters = value; }
        public List<string> FailedCategories { get => failedCategories; set => failedCategories = value; }

        private void wndParameterProgres_Loaded(object sender, RoutedEventArgs e)
        {
            // The label starts at 0% on load, before any progress is reported.
            percentLabel.Content = CommonUtils.Lan + " 0%";
        }

        private delegate void ProgressReporter(int percent);

        private void UpdateProgress(int percent)
        {
            Dispatcher currentDispatcher = this.Dispatcher;
            // Invoke is synchronous, so PerformStep has already updated the controls when this
            // call returns.
            currentDispatcher.Invoke(
                new ProgressReporter(PerformStep),
                new object[] { percent });

            // Waiting on an empty delegate at Background priority lets the pending higher-priority
            // render work run first, so the new value is painted even while the caller keeps the
            // UI thread busy.
            currentDispatcher.Invoke(
                DispatcherPriority.Background,
                new Action(delegate { })
            );
        }

        private void PerformStep(int percent)
        {
            // For example, 42 sets the bar to 42.0 and the label to the CommonUtils.Lan text
            // followed by " 42%".
            progressBar.Value = Convert.ToDouble(percent);
            percentLabel.Content = CommonUtils.Lan + " " + percent.ToString() + "%";
        }
    }
}
