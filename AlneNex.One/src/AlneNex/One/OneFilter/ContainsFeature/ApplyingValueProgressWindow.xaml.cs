/*
 * Shows progress while a parameter value is written onto contained elements through a Revit
 * external event. The caller sets Choice, SelectedParameter and Elements before showing the
 * window. Once the content has rendered, these are packed into an ApplyContainsFilterEvent, handed
 * to the shared external event handler, and the event is raised. Progress callbacks are moved onto
 * the UI thread to update the bar and label, and the task's finish signal closes the window.
 * Closing the window for any reason cancels the task (a task already finished is not undone).
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Support;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace AlneNex.One.OneFilter.ContainsFeature
{
    public partial class ApplyingValueProgressWindow : AlneNexWindow
    {
        private readonly UIDocument _uiDoc;
        private ITaskStatus _taskStatus;
        private int _choice;
        private ParameterViewModel _selectedParameter;
        private IDictionary<Models.ContainedElement, Autodesk.Revit.DB.Element> _elements;

        /// <summary>
        /// Typed delegate so that Dispatcher.Invoke can pass the percent as an argument to
        /// UpdateProgress.
        /// </summary>
        private delegate void ProgressPercentHandler(int percent);

        public ApplyingValueProgressWindow(UIDocument uidoc)
        {
            _uiDoc = uidoc;
            InitializeComponent();
        }

        public int Choice
        {
            get => _choice;
            set => _choice = value;
        }

        public ParameterViewModel SelectedParameter
        {
            get => _selectedParameter;
            set => _selectedParameter = value;
        }

        public IDictionary<Models.ContainedElement, Autodesk.Revit.DB.Element> Elements
        {
            get => _elements;
            set => _elements = value;
        }

        /// <summary>
        /// The task starts only after the first render, so the window is already visible when the
        /// external event is queued for Revit to run in its API context.
        /// </summary>
        private void wndParameterProgres_ContentRendered(object sender, EventArgs e)
        {
            var taskStatus = new ApplyContainsFilterEvent
            {
                TransactionName = "OneFilter_UpdateParameterValues",
                SelectedOption = Choice,
                AppliedParam = SelectedParameter,
                ContainedElements = Elements
            };
            _taskStatus = taskStatus;
            taskStatus.ReadProgress += OnReadProgress;
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, taskStatus);
            RevitApplication.EventHandler.Raise();
            taskStatus.TaskFinished += () =>
            {
                this.Dispatcher.Invoke(CloseWindow);
            };
        }

        private void OnReadProgress(int progress)
        {
            this.Dispatcher.Invoke(new ProgressPercentHandler(UpdateProgress), progress);
            // Invoking an empty action at Background priority returns only after pending
            // higher-priority work, such as rendering the new value, has run. This lets the bar
            // repaint while the work is still reporting.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        private void UpdateProgress(int percent)
        {
            progressBar.Value = percent;
            percentLabel.Content = Properties.Resources.Loading + " " + percent + "%";
        }

        private void CloseWindow()
        {
            // A short pause keeps the final percentage visible before the window disappears.
            System.Threading.Thread.Sleep(250);
            Window window = this;
            if (window == null) return;
            window.Close();
        }

        private void wndParameterProgres_Closed(object sender, EventArgs e)
        {
            // _taskStatus is assigned in ContentRendered; the task is cancelled whether the window
            // closes from the task or from the user.
            _taskStatus.IsCancelled = true;
        }

        private void wndParameterProgres_Loaded(object sender, RoutedEventArgs e)
        {
            percentLabel.Content = Properties.Resources.Loading + " 0%";
        }
    }
}
