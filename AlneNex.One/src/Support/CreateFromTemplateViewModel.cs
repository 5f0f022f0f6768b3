/*
 * Backs a tab where the user picks one template sheet from a searchable list, sets how many copies
 * to make, and sends a CreateSheetOptions<T> over the event aggregator. Initialize copies the
 * sheets into a private list, records the index of the preselected item and wraps the list in a
 * filtered view. The number text box writes through to CreateOptions. Both apply paths publish
 * SheetsNewHost first, and then send the options only when the count is positive.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Commons.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.ViewModels;

namespace Support
{
    internal class CreateFromTemplateViewModel<T> : ViewModelBase, ICreateFromTemplateViewModel<T>, ICommonViewModel
        where T : ISheetModel
    {
        #region Private Fields

        private string _SearchText;
        private IList<ISheetModel> _templateSheets;

        #endregion

        #region Protected Fields

        protected readonly IDialogsService dialogsService;

        #endregion

        #region Constructors

        public CreateFromTemplateViewModel(IDialogsService dialogsService)
        {
            this.dialogsService = dialogsService;

            ApplyCmd = new CommandBase(ApplyAction);
            ApplyOrCloseCmd = new CommandBase<object>(ApplyOrCloseAction);
        }

        #endregion

        #region Public Properties

        public int SelectedIndex { get; set; }

        public string SearchText
        {
            get => _SearchText;
            set => SetProperty(ref _SearchText, value, SheetsCollectionViewRefresh);
        }

        public string NumberToCreate
        {
            get => CreateOptions.NumberToCreate.ToString();
            set
            {
                // Unparsable text or 0 becomes 1, but negatives are kept: for example "-3" stores
                // -3, and SendMessage then sends nothing.
                if (!int.TryParse(value, out int n) || n == 0)
                    n = 1;
                CreateOptions.NumberToCreate = n;
                OnPropertyChanged(nameof(NumberToCreate));
            }
        }

        public CreateSheetOptions<T> CreateOptions { get; } = new CreateSheetOptions<T> { NumberToCreate = 1 };
        public ICollectionView SheetsCollectionView { get; protected set; }
        public ICommand ApplyCmd { get; }
        public ICommand ApplyOrCloseCmd { get; }

        private string _labelString;

        public string LabelString { get => _labelString; set => SetProperty(ref _labelString, value); }

        #endregion

        #region Public Methods

        public void Initialize(IEnumerable<ISheetModel> sheets, ISheetModel selectedItem)
        {
            var templateSheets = new List<ISheetModel>();
            templateSheets.AddRange(sheets);
            _templateSheets = templateSheets;

            // IndexOf gives -1 when the item is not in the list, the same as passing null;
            // SelectedIndex raises no change notification.
            SelectedIndex = selectedItem != null ? _templateSheets.IndexOf(selectedItem) : -1;

            SheetsCollectionView = CollectionViewSource.GetDefaultView(_templateSheets);
            _ = SheetsCollectionView.Filter = FilterSheets;
            // The label shows the full count, not the count left after filtering.
            LabelString = $"{Labels.LandmarkChooseSheets}: {_templateSheets.Count}";

        }

        #endregion

        #region Private Methods

        private void ApplyAction()
        {
            // If no template has been chosen, a warning is shown and nothing is published.
            if (CreateOptions.Template == null)
                _ = dialogsService.ShowInfoDialog(Labels.NoSelectedOption);
            else
            {
                EventAggregator.Instance.Publish<SheetsNewHost>(new SheetsNewHost());
                SendMessage();
            }
        }

        private void ApplyOrCloseAction(object parameter)
        {
            EventAggregator.Instance.Publish<SheetsNewHost>(new SheetsNewHost());
            // SheetsNewHost is published even when the parameter is not a sheet model; only a
            // sheet model goes on to send the options.
            if (parameter is not ISheetModel) return;
            SendMessage();
        }

        private bool FilterSheets(object item)
        {
            if (item is not ISheetModel options) return false;

            // Name and number are checked, both case-sensitively.
            if (string.IsNullOrWhiteSpace(SearchText)) return true;

            // Predicates.
            return options.Name.Contains(SearchText) 
                || options.SheetNumber.Contains(SearchText);
        }

        private void SendMessage()
        {
            if (CreateOptions.NumberToCreate > 0)
            {
                EventAggregator.Instance.Publish<CreateSheetOptions<T>>(CreateOptions);
            }
        }

        #endregion

        #region Private CollectionView Sort and Filter

        private void SheetsCollectionViewRefresh()
        {
            if (SheetsCollectionView == null) return;
            SheetsCollectionView.Refresh();
        }

        #endregion
    }
}
