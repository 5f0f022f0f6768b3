/*
 * Opens the progress dialog and forwards progress calls to the model behind it. ShowProgressWindow
 * builds a fresh token source, window and model, then blocks in ShowDialog until the window
 * closes. The work therefore has to start from the OnContentRendered callback or from another
 * thread. The other methods use the model from the latest show and throw on a null model before
 * the first one.
 */
using System;
using AlneNex.One.UIBehaviours;
using System.Threading;
using System.Windows;

namespace AlneNex.One.Commons.UI.Progress
{
    public class ProgressWindowService : IProgressWindowService
    {
        private ProgressModel _currentProgressModel;
        private ContentRenderedDelegate _onContentRendered;
        private CancellationTokenSource _cancellationToken;
        private Window _mainWidow;
        private double? _width;

        public ProgressWindowService()
        {
        }

        public ContentRenderedDelegate OnContentRendered
        {
            get => _onContentRendered;
            set => _onContentRendered = value;
        }

        public CancellationTokenSource CancellationToken
        {
            get => _cancellationToken;
            set => _cancellationToken = value;
        }

        public Window MainWidow
        {
            get => _mainWidow;
            set => _mainWidow = value;
        }

        public double? Width
        {
            get => _width;
            set => _width = value;
        }

        public void ShowProgressWindow(string status, int maxCount)
        {
            // A new source is made for each show, so cancelling through the dialog affects only
            // this run.
            CancellationToken = new CancellationTokenSource();
            var window = new ProgressWindow();
            if (Width.HasValue)
            {
                window.Width = Width.Value;
            }
            _currentProgressModel = new ProgressModel(window, CancellationToken);
            _currentProgressModel.Init(maxCount, status);

            if (MainWidow is not null)
            {
                window.Owner = MainWidow;
            }

            window.DataContext = _currentProgressModel;
            // ContentRendered fires once the dialog is first drawn, which is the earliest point at
            // which work started through OnContentRendered can show its progress.
            window.ContentRendered += OnWindowContentRendered;
            window.ShowDialog();
        }

        public void TrackProgress(int percent, string currentStatus = "")
        {
            _currentProgressModel.ShowProgress(percent, currentStatus);
        }

        /// <summary>
        /// Starts a new phase in the open dialog with a new title and step count, and the value
        /// goes back to zero.
        /// </summary>
        public void UpdateStatus(string status, int maxCount)
        {
            _currentProgressModel.Init(maxCount, status);
        }

        public void OnTaskCompleted()
        {
            _currentProgressModel.OnTaskCompleted();
        }

        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            OnContentRendered?.Invoke();
        }
    }
}
