/*
 * View model behind the progress window. It holds the range, value and status text and raises
 * change notifications for bindings; after each update it calls the window's Refresh so the dialog
 * repaints while work runs. Init starts a phase, ShowProgress reports a step and OnTaskCompleted
 * resets and closes, while closing from the window cancels the shared token source.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;
using System.Threading;

namespace AlneNex.One.Commons.UI.Progress
{
    public class ProgressModel : ViewModelBase
    {
        private readonly IProgressWindow _window;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private double _progressValue;
        private double _minimum;
        private double _maximum = 100;
        /// <summary>
        /// Placeholder text until Init replaces it with " 0%".
        /// </summary>
        private string _progressStatus = "0%";
        private string _totalStatus = string.Empty;

        public ProgressModel(IProgressWindow window, CancellationTokenSource cancellationTokenSource)
        {
            _window = window;
            _cancellationTokenSource = cancellationTokenSource;
        }

        public double Minimum
        {
            get => _minimum;
            set
            {
                _minimum = value;
                OnPropertyChanged();
            }
        }

        public double Maximum
        {
            get => _maximum;
            set
            {
                _maximum = value;
                OnPropertyChanged();
            }
        }

        public double ProgressValue
        {
            get => _progressValue;
            set
            {
                _progressValue = value;
                OnPropertyChanged();
            }
        }

        public string ProgressStatus
        {
            get => _progressStatus;
            set
            {
                _progressStatus = value;
                OnPropertyChanged();
            }
        }

        public string TotalStatus
        {
            get => _totalStatus;
            set
            {
                _totalStatus = value;
                OnPropertyChanged();
            }
        }

        //Initialize progress
        public void Init(int maxCount, string progressTitle)
        {
            // Maximum becomes the step count, so later ShowProgress values are counts, not
            // percentages.
            TotalStatus = progressTitle;
            ProgressValue = 0;
            Minimum = 0;
            Maximum = maxCount;
            UpdateProgressMain(0, "");
            UpdateWindow();
        }

        public void ShowProgress(int percent, string currentStatus = "")
        {
            ProgressValue = percent;
            // The argument is treated as a step count and scaled by Maximum. After Init(40, ...),
            // a call with 10 gives 10 * 100 / 40 = 25 and shows " 25%". The cast truncates, so 1
            // of 3 shows 33. Maximum must be positive for this to mean anything.
            UpdateProgressMain((int)(ProgressValue * 100 / Maximum), currentStatus);
            UpdateWindow();
        }

        public void OnTaskCompleted()
        {
            ProgressValue = 0;
            UpdateProgressMain(0);
            UpdateWindow();

            _window.CloseWindow();
        }

        private void UpdateWindow()
        {
            _window.Refresh();
        }

        private void UpdateProgressMain(double per, string curStatus = "")
        {
            // A non-blank status replaces the percentage instead of adding to it, so passing text
            // hides the number for that update.
            if (string.IsNullOrWhiteSpace(curStatus))
            {
                ProgressStatus = $" {per}%";
                return;
            }

            ProgressStatus = curStatus ?? "";
        }
        
        [BindableMethod("OnWindowClosed")]
        public void OnWindowClosed()
        {
            // Cancelling before closing lets work that watches the token see the request before
            // the window goes away.
            _cancellationTokenSource.Cancel();
            _window.CloseWindow();
        }
    }
}
