/*
 * Holds a list of category-and-message reports for a window to bind to, with commands that write
 * the list to a CSV file at a path from a save dialog or close the window passed in.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public class ReportsViewModel : ViewModelBase
    {
        private ObservableCollection<Report> _reports;
        public ReportsViewModel(IEnumerable<Report> reports)
        {
            // Copies the given sequence into a new observable collection, so later changes to the
            // caller's sequence are not seen here.
            _reports = new ObservableCollection<Report>(reports);
        }
        public ObservableCollection<Report> Reports
        {
            get => _reports;
            set
            {
                _reports = value;
                // Notifies bindings when the whole list is replaced.
                OnPropertyChanged(() => Reports);
            }
        }

        /// <summary>
        /// Each read builds a new command, and its parameter is ignored.
        /// </summary>
        public CommandBase SaveCommand => new CommandBase((o) => SaveCommandMethod());

        public CommandBase<Window> CloseCommand => new CommandBase<Window>((w) => CloseCommandMehtod(w));

        private void CloseCommandMehtod(Window w)
        {
            w.Close();
        }

        private void SaveCommandMethod()
        {
            // Passes the dialog's path and the current list to the CSV writer.
            CSVHelper.CreateCSVFromReportList(FileSP.SaveFileDialog(".CSV"), Reports);
        }
    }

    public class Report
    {
        private string _category;
        private string _errorMessage;
        public Report(string category, string errorMessage)
        {
            Category = category;
            ErrorMessage = errorMessage;
        }

        public string Category { get => _category; set => _category = value; }
        public string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }
    }
}
