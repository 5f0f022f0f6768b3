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
using System.Linq;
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

        /// <summary>
        /// Collects the parameters of the elements and of their types once the window shows, one
        /// entry per definition and kind, reporting progress per element; the category of an
        /// element whose parameters can't be read is listed as failed. Closes with a true result.
        /// </summary>
        private void wndParameterProgres_ContentRendered(object sender, EventArgs e)
        {
            var found = new List<ParameterViewModel>();
            var elementList = (elements ?? Enumerable.Empty<Element>()).ToList();
            void Add(Parameter parameter, ParameterEnum kind)
            {
                if (parameter?.Definition != null && !found.Any(f => f.ParameterTypes == kind && ParameterValues.IsSameDefinition(f.ParamDefiniton, parameter.Definition)))
                    found.Add(new ParameterViewModel(parameter, kind));
            }

            for (int i = 0; i < elementList.Count; i++)
            {
                var element = elementList[i];
                try
                {
                    foreach (Parameter parameter in element.Parameters) Add(parameter, ParameterEnum.Instance);
                    if (element.Document.GetElement(element.GetTypeId()) is ElementType type)
                        foreach (Parameter parameter in type.Parameters) Add(parameter, ParameterEnum.Type);
                }
                catch (Exception)
                {
                    var categoryName = element.Category?.Name;
                    if (categoryName != null && !failedCategories.Contains(categoryName)) failedCategories.Add(categoryName);
                }
                UpdateProgress((i + 1) * 100 / elementList.Count);
            }

            parameters = found;
            DialogResult = true;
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
