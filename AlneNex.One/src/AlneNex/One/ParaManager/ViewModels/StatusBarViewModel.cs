/*
 * The status bar under a parameter grid: its text and whether its progress bar shows. Written from
 * its callers.
 */
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.ParaManager.ViewModels
{
    public class StatusBarViewModel : ViewModelBase
    {
        private string _statusText;
        private bool _isProgressBarVisible;

        public StatusBarViewModel(bool isProgressBarVisible)
        {
            _isProgressBarVisible = isProgressBarVisible;
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        public bool IsProgressBarVisible
        {
            get => _isProgressBarVisible;
            set
            {
                _isProgressBarVisible = value;
                OnPropertyChanged(nameof(IsProgressBarVisible));
            }
        }
    }
}
