/*
 * Holds a set of error reports in an observable collection for a list screen. The save command
 * passes them to ModelUtils together with the application's main window, and the close command
 * closes whatever window comes in as the command parameter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class ReportsViewModel : ViewModelBase
    {
        private ObservableCollection<Report> _reports;

        public ReportsViewModel(IEnumerable<Report> reports)
        {
            // Copies the sequence into a new collection and sets the field directly, so
            // construction raises no change notification.
            this._reports = new ObservableCollection<Report>(reports);
        }

        #region Properties

        public ObservableCollection<Report> Reports
        {
            get { return _reports; }
            set
            {
                _reports = value;
                this.OnPropertyChanged(() => this.Reports);
            }
        }

        #endregion Properties

        #region Commands
        public CommandBase SaveCommand
        {
            get { return new RelayCommand(OnSaveCommandExecuted); }
        }

        public CommandBase<Window> CloseCommand
        {
            // Each read of this property builds a new command, and the window to close is supplied
            // as its parameter.
            get { return new RelayCommand<Window>(OnCloseCommandExecuted); }
        }

        #endregion Commands
        private void OnCloseCommandExecuted(Window wnd)
        {
            wnd.Close();
        }

        private void OnSaveCommandExecuted()
        {
            ModelUtils.SaveReports(System.Windows.Application.Current.MainWindow, this.Reports);
        }
    }
}
