/*
 * Shows progress while color overrides are applied to views or reset. A caller sets IsReset,
 * Instances, Views and VisualizeEdges and then calls Apply. Apply hands one request to
 * the shared external event through RevitController and raises it. Progress comes back through
 * UpdateViewOverOverridesA_OnProgressChanged, and the finish callback closes the window.
 */
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.Revit;
using AlneNex.One.ReOrdering.Core.Extensions;
using AlneNex.One.ReOrdering.Core.Models;
using Support;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace AlneNex.One.ReOrdering.UI.Windows;

/// <summary>
/// Interaction logic for ApplyingColorProgressWindow.xaml
/// </summary>
public partial class ApplyingColorProgressWindow : IApplyColorToViewsProgress, IUIService<object>
{
    private readonly Autodesk.Revit.UI.UIDocument _uiDoc;
    private bool _reset;
    private IEnumerable<Instance> _instances;
    private bool _visualizeEdges;
    private List<ViewElement> _views;

    public ApplyingColorProgressWindow()
    {
        InitializeComponent();

        // This is captured when the window is built, and its Document is the one ApplyColorEvent
        // receives.
        _uiDoc = AppState.ActiveUIDocument;
    }

    public bool IsReset
    {
        get => _reset;
        set
        {
            _reset = value;
            // Setting true also changes the status text, while setting false leaves the text
            // unchanged.
            if (_reset)
            {
                StatusTextBlock.Text = LangDictRO.ClearingVisibility;
            }
        }
    }

    public IEnumerable<Instance> Instances
    {
        get => _instances;
        set => _instances = value;
    }

    public bool VisualizeEdges
    {
        get => _visualizeEdges;
        set => _visualizeEdges = value;
    }

    public List<ViewElement> Views
    {
        get => _views;
        set => _views = value;
    }

    private void wndParameterProgres_ContentRendered(object sender, EventArgs e)
    {
        SizeToContent = SizeToContent.WidthAndHeight;
    }

    public void Apply()
    {
        // When IsReset is true, only Instances go to a ResetOverridesEvent. Otherwise Views,
        // Instances and VisualizeEdges go to an ApplyColorEvent. In both cases the request is set
        // on the handler before the external event is raised, and then the Revit application
        // window is brought forward.
        if (_reset)
        {
            ResetOverridesEvent resetOverridesEvent = new ResetOverridesEvent();
            resetOverridesEvent.Views = this.Views;

            resetOverridesEvent.ReadProgress += UpdateViewOverOverridesA_OnProgressChanged;
            // When the task finishes, the bar returns to 0 and the window closes.
            resetOverridesEvent.TaskFinished += () =>
            {
                ProgressIndicator.Value = 0;
                this.Close();
            };
            RevitController.Instance.ExternalEventManager.AddRequest(resetOverridesEvent);
            _ = RevitController.Instance.ExternalEvent.Raise();
            _ = NativeMethods.SetForegroundWindow(Autodesk.Windows.ComponentManager.ApplicationWindow);
            _ = NativeMethods.SetForegroundWindow(NativeMethods.MainWindowHandle);
        }
        else
        {
            ApplyColorEvent applyColorEvent = new ApplyColorEvent(_uiDoc.Document);
            applyColorEvent.TransactionName = "ReOrdering_UpdateVisibity/Graphics";
            applyColorEvent.Views = this.Views;
            applyColorEvent.Instances = this.Instances;
            applyColorEvent.VisualizeEdges = this.VisualizeEdges;

            applyColorEvent.ReadProgress += UpdateViewOverOverridesA_OnProgressChanged;
            applyColorEvent.TaskFinished += () =>
            {
                ProgressIndicator.Value = 0;
                this.Close();
            };
            RevitController.Instance.ExternalEventManager.AddRequest(applyColorEvent);
            _ = RevitController.Instance.ExternalEvent.Raise();
            _ = NativeMethods.SetForegroundWindow(Autodesk.Windows.ComponentManager.ApplicationWindow);
            _ = NativeMethods.SetForegroundWindow(NativeMethods.MainWindowHandle);
        }
    }

    private delegate void ProgressCallback(int index, int count, int percent);

    private void UpdateViewOverOverridesA_OnProgressChanged(int index, int count, int percent)
    {
        // The first Invoke updates the controls on the UI thread and waits. The second waits for
        // an empty Background-priority action, so higher-priority work such as rendering runs
        // first and the new value is drawn.
        Dispatcher.Invoke(new ProgressCallback(OnMyValueChanged), index, count, percent);
        Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
    }

    private void OnMyValueChanged(int index, int count, int percent)
    {
        ProgressIndicator.Value = percent;
        // With one view only the percentage is shown. With several views the position is shown
        // too: index 2, count 5 and percent 40 give "[View 2 out of 5] ", then the Progress text
        // and "40%".
        if (count == 1)
        {
            PercentLabel.Content = LangDictCommon.Processing + " " + percent + "%";
            return;
        }
        PercentLabel.Content = $"[View {index} out of {count}] " + LangDictCommon.Processing + percent + "%";
    }

    public void SetViewModel(object vm)
    {
        DataContext = vm;
    }

    private void wndParameterProgres_Loaded(object sender, RoutedEventArgs e)
    {
        // The label starts at 0% before the first report arrives.
        PercentLabel.Content = LangDictCommon.Processing + " 0%";
    }
}
