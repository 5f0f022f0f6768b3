/*
 * Shows the progress of one colour task on model views and closes when that task finishes. When
 * content renders, it builds either a reset task or an apply task from the caller's properties and
 * subscribes to the task's progress and finish events. It then queues the task on the add-in's
 * shared external event and raises it. Progress reports are
 * marshalled onto the window's dispatcher. On finish it shows a notice if the task succeeded, then
 * closes; closing while a task is still held asks that task to cancel.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.VisualizeFeature.UI.Windows;
using AlneNex.One.OneFilter.CommonLibrary;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using Support;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;

/// <summary>
/// Interaction logic for ApplyingColorProgressWindow.xaml
/// </summary>
public partial class ApplyingColorProgressWindow
{
    private readonly UIDocument _uiDoc;
    private readonly bool _reset;
    private ITaskStatus? _task;

    public ApplyingColorProgressWindow(UIDocument uidoc, bool reset = false)
    {
        InitializeComponent();
        _reset = reset;
        if (_reset)
        {
            statusText.Text = Constants.ParameterProgressWindowTitles.ResetColorApplyingProgressWindowTitle;
        }

        _uiDoc = uidoc;
    }

    /// <summary>
    /// Collections, the edge settings and Views are read only when content renders, so they must be
    /// set before the window is shown.
    /// </summary>
    public IEnumerable<ElementsCollection>? Collections { get; set; }
    public bool VisualizeEdges { get; internal set; }
    public ColorRamp? SelectedEdgeColorRamp { get; set; }
    public List<ViewElement> Views { get; internal set; }

    private void wndParameterProgres_ContentRendered(object sender, EventArgs e)
    {
        if (_reset)
        {
            var updateTask = new ResetOverridesHandler
            {
                Views = Views
            };
            updateTask.ReadProgress += UpdateVisibilityTask_ReadProgressChanged;
            updateTask.TaskFinished += () => SetDatabase(updateTask);
            _task = updateTask;
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, updateTask);
            RevitApplication.EventHandler.Raise();
        }
        else
        {
            var updateTask = new ApplyColorValuesEvent2(_uiDoc.Document)
            {
                TransactionName = "OneFilter_UpdateVisibity/Graphics",
                Collections = Collections,
                Views = Views,
                VisualizeEdges = VisualizeEdges,
                SelectedEdgeColorRamp = SelectedEdgeColorRamp,
            };
            _task = updateTask;
            updateTask.ReadProgress += UpdateVisibilityTask_ReadProgressChanged;
            updateTask.TaskFinished += () => SetDatabase(updateTask);
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, updateTask);
            RevitApplication.EventHandler.Raise();
        }
    }

    private void UpdateVisibilityTask_ReadProgressChanged(int index, int count, int percent)
    {
        //Invoke on ui thread
        Dispatcher.Invoke(new ProgressCallback(ProgressTaskUpdate), index, count, percent);
        // An empty call at Background priority waits until higher-priority dispatcher work, such
        // as rendering, is done, so the new bar value is painted before the task continues.
        Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
    }

    private void ProgressTaskUpdate(int index, int count, int percent)
    {
        this.progressBar.Value = percent;
        // A single view shows just the percentage, e.g. "<text> 40%"; several views add the
        // position, e.g. "[View 2 out of 5] <text> 40%".
        if (count == 1)
        {
            this.statusLabel.Content = Constants.ParameterProgressWindowTitles.ApplyingColorText + " " + percent + "%";
        }
        else
        {
            this.statusLabel.Content = $"[View {index} out of {count}] " +
                                       Constants.ParameterProgressWindowTitles.ApplyingColorText + " " + percent + "%";
        }
    }

    private void ShowCompletionMessage()
    {
        if (_reset)
        {
            ShowMessage.Show(Constants.VisualizeMessages.ColorsResetMessage, Window.GetWindow(this), 250d);
            return;
        }

        ShowMessage.Show(Constants.VisualizeMessages.ColorsAppliedMessage, Window.GetWindow(this), 250d);
    }

    private delegate void ProgressCallback(int index, int count, int percent);

    /// <summary>
    /// Only a reset waits: it polls Success every 100 ms for up to 5000 ms, at most 50 sleeps,
    /// then uses whatever the flag holds.
    /// </summary>
    private void SetDatabase(ITaskStatus task)
    {
        if (_reset)
        {
            int counter = 0;
            while (!task.Success)
            {
                counter += 100;
                Thread.Sleep(100);
                if (counter >= 5000)
                {
                    break;
                }
            }
        }
        var success = task.Success;

        // Cleared before Close so the Closed handler does not ask a finished task to cancel.
        _task = null; //clear memory

        if (success)
        {
            ShowCompletionMessage();
        }

        Close();
    }

    /// <summary>
    /// Closing the window mid-run asks the held task to cancel; once SetDatabase has run, _task is
    /// null and nothing happens.
    /// </summary>
    private void wndParameterProgres_Closed(object sender, EventArgs e)
    {
        if (_task != null) _task.IsCancelled = true;
    }

    private void wndParameterProgres_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // Shows 0% until the first progress report arrives.
        statusLabel.Content = Constants.ParameterProgressWindowTitles.ApplyingColorText + " 0%";
    }
}
