/*
 * Holds the bindable state of a saving-progress display: a bar value, a status line, a cancel flag
 * and a cancel command. Either UpdateProgress overload sets the bar and the status line together.
 * The status line reads as the saving text, the percentage and, when given, a family name.
 * ExportComplete forces 100%, can show a notice, then resets to 0% so the model can be used again.
 * Cancel does nothing here unless a subclass overrides OnCancel.
 */
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using System.Windows;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public class ProgressModel : ViewModelBase
    {
        public ProgressModel()
        {
        }

        /// <summary>
        /// The window that owns this tab; progress callbacks are marshalled to its dispatcher.
        /// </summary>
        public Window Parent { get; set; }

        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged();
            }
        }

        private bool _isBusy;
        /// <summary>
        /// True while the tab's update runs and its progress is shown.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        public int TabViewIndex { get; set; }
        private double _progressValue;
        public double ProgressValue
        {
            set
            {
                _progressValue = value;
                OnPropertyChanged();
            }
            get
            {
                return _progressValue;
            }
        }

        /// <summary>
        /// Starts with the same text that ExportComplete writes on reset, so a new model and a
        /// finished one show the same status.
        /// </summary>
        private string _progressStatus = LangDictFR.Modifying + " 0%";
        public string ProgressStatus
        {
            get
            { 
                return _progressStatus;
            }
            set
            {
                _progressStatus = value;
                OnPropertyChanged();
            }
        }

        public string StatusText  
        {
            get => _statusText;
            set
            {
                _statusText = value;
                OnPropertyChanged();
            }
        }

        private string _statusText;
        private bool _canCancel;
        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                _canCancel = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A new command is built on each read, and each one calls OnCancel.
        /// </summary>
        public CommandBase CancelCommand => new (OnCancel);

        internal virtual void OnCancel()
        {
        }

        /// <summary>
        ///  Update Progress bar value.
        /// </summary>
        public void UpdateProgress(int percent, UpdateStates state, string familyName)
        {

            ProgressValue = percent;

            var verb = "";

            // Other states leave the verb empty. The verb is joined directly to the family name,
            // so percent 40 with Modified reads as saving text, "40% - ", then the update-models
            // text followed by the name.
            switch (state)
            {
                case UpdateStates.Modified:
                    verb = LangDictFR.Modifying;
                    break;

                case UpdateStates.Updated:
                    verb = LangDictFR.Updated;
                    break;
            }

            ProgressStatus = LangDictFR.Modifying + " " + percent + "% - " + verb + familyName;
        }

        /// <summary>
        /// Update Progress bar value.
        /// </summary>
        public void UpdateProgress(int percent, string familyName)
        {
            ProgressValue = percent;
            ProgressStatus = LangDictFR.Modifying + " " + percent + "% - " + familyName;
        }

        /// <summary>
        /// Export is Complete.
        /// </summary>
        public void ExportComplete(string message = "", bool showMessage = true)
        {

            ProgressValue = 100;
            ProgressStatus =  LangDictFR.Modifying + " " + 100 + "%";


            // The caller's message goes before the check-worksheet text, and the notice is shown
            // before the reset below runs.
            if (showMessage)
            {
                var resize = FamilyReviserModeless.MessageBoxShow(message + LangDictFR.ChangesApplied, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // After the notice, the bar and status return to zero for the next save.
            ProgressValue = 0;
            ProgressStatus = LangDictFR.Modifying + " " + 0 + "%";
        }
    }
}
