/*
 * Shows a progress bar and a status label for long work that reports through TrackProgress.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using System;
using System.Windows;
using System.Windows.Threading;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : AlneNexWindow, IProgressWindow
    {
        private string _labelMessage;
        public ProgressWindow()
        {
            ReOrderingManager.SetWindowOwner(this);
            InitializeComponent();
        }

        public string LabelMessage { get => _labelMessage; set { _labelMessage = value; OnPropertyChanged(nameof(LabelMessage)); } }

        public void TrackProgress(int percent, string additionalInfo = "")
        {
            // Invoke runs the update on the window's UI thread and blocks the caller until it is
            // done.
            this.Dispatcher.Invoke(() => PropagateProgressToView(percent, additionalInfo));
            // This empty Background-priority call returns only after the higher-priority work
            // queued ahead of it, such as layout and rendering, has run. That lets the bar repaint
            // even while the caller keeps the UI thread busy.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        public void PropagateProgressToView(int percent, string additionalInfo = "")
        {
            ProgressIndicator.Value = percent;
            if (!string.IsNullOrWhiteSpace(additionalInfo))
                additionalInfo = " - " + additionalInfo;
            // With percent 40 and additionalInfo "Sheets", the label reads the localized Progress
            // text followed by "40% - Sheets". An empty or whitespace-only additionalInfo leaves
            // only "40%".
            StatusLabel.Content = LangDictCommon.Processing + " " + $"{percent}" + "%" + additionalInfo;
        }

        public void SetViewModel(object vm)
        {
            DataContext = vm;
        }

        private void wndProgres_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows 0% on load so the label is filled before the first TrackProgress call.
            StatusLabel.Content = LangDictCommon.Processing + " 0%";
        }

    }
}
