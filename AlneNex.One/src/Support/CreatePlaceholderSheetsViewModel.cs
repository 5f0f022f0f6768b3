/*
 * Collects how many sheets to create for the placeholder sheets given at construction. On Create
 * it publishes SheetsNewHost, then a PlaceholderSelection carrying those sheets and the count.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.Commons.Models;
using System.Collections.Generic;
using System.Windows.Input;
using AlneNex.One.Commons.ViewModels;

namespace Support
{
    internal class CreatePlaceholderSheetsViewModel : ViewModelBase
    {
        readonly IList<PlaceholderSheet> _selectedSheets;

        public CreatePlaceholderSheetsViewModel(IList<PlaceholderSheet> selectedSheets)
        {
            _selectedSheets = selectedSheets;
            CreateCmd = new CommandBase(CreateAction);
        }


        public int TotalSheetsCount { get; set; }

        private int _numberOfSheets = 1;
        public string NumberToCreate
        {
            get => _numberOfSheets.ToString();
            set
            {
                // Unparsable text or 0 becomes 1; negatives are kept, and CreateAction then
                // publishes only SheetsNewHost.
                if (!int.TryParse(value, out int n) || n == 0)
                    n = 1;
                _numberOfSheets = n;
                OnPropertyChanged(nameof(NumberToCreate));
            }
        }

        public ICommand CreateCmd { get; }

        private void CreateAction()
        {
            EventAggregator.Instance.Publish<SheetsNewHost>(new SheetsNewHost());
            if (_numberOfSheets > 0)
                EventAggregator.Instance.Publish<PlaceholderSelection>(new PlaceholderSelection(_selectedSheets, _numberOfSheets));
        }
    }
}
