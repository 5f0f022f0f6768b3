/*
 * Holds progress-bar state for a WPF view: range, current value, a percentage label and status
 * texts, each raising a property-changed notification when set. Callers set the range with Reset,
 * report values through ShowProgress or UpdateProgress, then end with TaskMethod or
 * TaskMethodModeless, which zero the bar and close the window registered through InfoFacade for
 * this model. Every update ends by pumping the ActiveControl dispatcher so the bar redraws while
 * work continues on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using AlneNex.One.Commons.ViewModels;

using Support;

namespace AlneNex.One.Commons
{
    public class ProgressModel: ViewModelBase
    {
        private Delegate _progressChanged;
        private Delegate _taskFinished;
        private string _progressStatus = "0%";
        private double _progressValue;
        private double _minimum;
        private double _maximum = 100;
        private string _progressText = $"{ "".ProcessingText() }";
        private string _totalLabel = $"{ "".TotalText() }";
        private bool _isIndeterminate = false;

        /// <summary>
        /// Represents display options (visibility of progress bar item).
        /// </summary>
        private ContentControl _activeControl;

        /// <summary>
        /// Passes ShowProgress(int) to CommonPropertyChanged together with this instance.
        /// </summary>
        public ProgressModel()
        {
            CommonPropertyChanged.Subscribe(this, ShowProgress);
        }

        /// <summary>
        /// ProgressChanged and TaskFinished are only stored and returned here; nothing in this
        /// class invokes them.
        /// </summary>
        public Delegate ProgressChanged
        {
            get { return _progressChanged; }
            set { _progressChanged = value; }
        }

        public Delegate TaskFinished
        {
            get { return _taskFinished; }
            set { _taskFinished = value; }
        }

        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; NotifyPropertyChanged("Minimum"); }
        }

        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; NotifyPropertyChanged("Maximum"); }
        }

        public double ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; NotifyPropertyChanged("ProgressValue"); }
        }

        public string ProgressText
        {
            get { return _progressText; }
            set { _progressText = value; NotifyPropertyChanged("ProgressText"); }
        }

        public string ProgressStatus
        {
            get { return _progressStatus; }
            set { _progressStatus = value; NotifyPropertyChanged("ProgressStatus"); }
        }

        public string TotalStatus
        {
            get { return _totalLabel; }
            set { _totalLabel = value; NotifyPropertyChanged("TotalStatus"); }
        }

        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set { _isIndeterminate = value; }
        }

        /// <summary>
        /// Supplies the dispatcher used by Refresh and both Reset overloads; while it is null those
        /// calls skip the redraw.
        /// </summary>
        public ContentControl ActiveControl
        {
            get { return this._activeControl; }
            set { _activeControl = value; }
        }

        /// <summary>
        /// Empty by default; a subclass can override it with its work.
        /// </summary>
        public virtual void RunProcess()
        {
        }

        public void SetWindow(Window window)
        {
            InfoFacade.SetCurrentWindow(this, window);
        }

        public void ShowProgress(int percent)
        {
            ShowProgress(percent, DispatcherPriority.Background);
        }

        /// <summary>
        /// The percentage is relative to Maximum, so a value can be an item count: with Maximum
        /// 200, ShowProgress(50) sets the label to "25%".
        /// </summary>
        public void ShowProgress(int percent, DispatcherPriority priority)
        {
            this.ProgressValue = percent;
            this.ProgressStatus = $"{ this.ProgressValue * 100 / Maximum:0}%";
            Refresh();
        }

        public void Reset()
        {
            this.ProgressValue = 0;
            this.Minimum = 0;
            this.Maximum = 100;
            this.ProgressStatus = "0%";
            this.ProgressText = $"{ "".ProcessingText()} ";

            var control = ActiveControl;

            control?.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Makes later ShowProgress calls count items rather than percent, because the label
        /// divides by maxCount.
        /// </summary>
        public void Reset(int maxCount, string progressText)
        {
            this.ProgressValue = 0;
            this.Minimum = 0;
            this.Maximum = maxCount;
            this.ProgressText = progressText;
            this.ProgressStatus = "0%";

            var control = ActiveControl;

            control?.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));

        }

        public void UpdateProgress(string progressText)
        {
            this.ProgressText = progressText; 
            Refresh();
        }

        /// <summary>
        /// Yields about a tenth of count, with a floor of 1: 25 gives 2, while 7 and 0 give 1.
        /// </summary>
        internal static int ComputeStepSize(int count) => count / 10 == 0 ? 1 : count / 10;

        public void TaskMethod()
        {
            this.ProgressValue = 0;
            this.ProgressStatus = "0%";

            Refresh();

            if (InfoFacade.GetCurrentWindow(this) != null)
            {
                // WPF only accepts DialogResult on a window opened with ShowDialog; the
                // registration is then cleared so a later call finds no window.
                InfoFacade.GetCurrentWindow(this).DialogResult = true;
                InfoFacade.GetCurrentWindow(this).Close();
                SetWindow(null);
            }
        }

        public void TaskMethodModeless()
        {
            this.ProgressValue = 0;
            this.ProgressStatus = "0%";

            Refresh();

            // Closes without setting DialogResult, as a window opened with Show requires.
            InfoFacade.GetCurrentWindow(this).Close();
        }

        // Do not delete

        public void Refresh()
        {
            var control = ActiveControl;

            // Invoking an empty action at Background priority waits until the dispatcher has
            // handled higher-priority work such as layout and rendering, so the UI redraws before
            // this returns.
            control?.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }
    }
}
