/*
 * Progress dialog of the tool's long steps: once shown it runs its model's process, and closing it
 * while the process runs asks the process to stop (IsCancelled).
 */
using System;
using System.ComponentModel;
using AlneNex.One.Commons;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.SheetLink.UI.Windows
{
    public partial class ProgressWindow : AlneNexWindow
    {
        private readonly ProgressModel _model;
        private bool _running;

        public ProgressWindow(ProgressModel model)
        {
            InitializeComponent();
            _model = model;
            DataContext = model;
            model.SetWindow(this);
            ContentRendered += OnContentRendered;
            Closing += OnClosing;
        }

        public bool IsCancelled { get; private set; }

        private void OnContentRendered(object sender, EventArgs e)
        {
            ContentRendered -= OnContentRendered;
            _running = true;
            try
            {
                _model.RunProcess();
            }
            finally
            {
                _running = false;
            }

            if (IsVisible) Close();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (_running) IsCancelled = true;
        }
    }
}
