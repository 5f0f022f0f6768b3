/*
 * Backs the placeholder tab. Each placeholder sheet becomes one CreateFromPlaceholderOptions row,
 * and the user sets its check box, template sheet and view, schedule and legend flags, either for
 * the selected rows or for all rows at once. Initialize builds the template list with a leading
 * default entry and wraps the rows in a filtered collection view. It must run before any command,
 * because every command reads _createdOptions. Bulk edits go through RunForElements, which a
 * shared flag keeps from nesting; check-state changes then refresh the tri-state header box and
 * the count label, and Apply publishes only the checked rows.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.ViewModels;
using System.Linq;
using AlneNex.One.SheetGen.Core.Models;

namespace Support
{
    internal class PlaceholdersViewModel : ViewModelBase, ISheetSelectionViewModel,
        ICommonViewModel
    {
        #region Private Fields

        private string _SearchText;
        private string _labelString;
        /// <summary>
        /// Holds every row whatever the search filter shows, so the counts, Apply and the
        /// select-all commands also cover rows the filter hides.
        /// </summary>
        private IList<CreateFromPlaceholderOptions> _createdOptions;
        private readonly IDialogsService _dialogsService;

        #endregion

        #region Constructors

        public PlaceholdersViewModel(IDialogsService dialogsService)
        {
            _dialogsService = dialogsService;
            ApplyCmd = new CommandBase(ApplyAction);
            ChangeAllCheckStateCmd = new CommandBase<bool>(ChangeAllCheckStateAction);
            ChangeCheckStateCmd = new CommandBase<bool>(ChangeCheckStateAction);
            ChangePopulateViewsCmd = new CommandBase<bool>(ChangedPopulateViews);
            ChangeIncludeSchedulesCmd = new CommandBase<bool>(ChangeIncludedSchedules);
            ChangeIncludeLegendsCmd = new CommandBase<bool>(ChangeIncludedLegends);
            ChangeTemplateSheetCmd = new CommandBase<SheetInfo>(ChangeTemplateSheetAction);
            ChangeAllTemplateSheetCmd = new CommandBase<SheetInfo>(ChangeAllTemplateSheetAction);
        }

        #endregion

        #region Public Properties

        public string SearchText
        {
            get => _SearchText;
            // SetProperty is given SheetInfoCollectionViewRefresh, so each new search text re-runs
            // FilterSheets over the rows.
            set => SetProperty(ref _SearchText, value, SheetInfoCollectionViewRefresh);
        }

        public string LabelString { get => _labelString; set => SetProperty(ref _labelString, value); }

        /// <summary>
        /// Drives the header check box: true when all rows are checked, false when none are, and
        /// null when only some are.
        /// </summary>
        private bool? _allItemsChecked = false;
        public bool? AllItemsChecked { get => _allItemsChecked; set => SetProperty(ref _allItemsChecked, value); }

        /// <summary>
        /// Set while RunForElements is looping; a command that arrives during the loop is dropped
        /// rather than run inside it.
        /// </summary>
        private bool _internalUpdateRunning;
        private IList? _selectedItems = null;

        /// <summary>
        /// Filled from the view's selection; the setter raises no change notification, so commands
        /// read whatever selection is current when they run.
        /// </summary>
        public IList? SelectedItems { get => _selectedItems; set => _selectedItems = value; }
        public IList<SheetInfo> SheetInfoList { get; private set; }
        public ICollectionView CreateOptionsCollection { get; private set; }
        public ICommand ApplyCmd { get; set; }

        public ICommand ChangeCheckStateCmd { get; }
        public ICommand ChangeAllCheckStateCmd { get; }
        public ICommand ChangeAllTemplateSheetCmd { get; }
        public ICommand ChangeTemplateSheetCmd { get; }
        public ICommand ChangePopulateViewsCmd { get; }
        public ICommand ChangeIncludeSchedulesCmd { get; }
        public ICommand ChangeIncludeLegendsCmd { get; }

        #endregion

        #region Public Methods

        public void Initialize(IList<SheetInfo> sheetsInfo, IList<PlaceholderSheet> placeholderSheets)
        {
            var defaultSheet = CreateDefaultSheetInfo();
            // Template choices are sorted by Name, then Number, and the default entry is put in
            // front, so index 0 is always the none choice.
            SheetInfoList = new List<SheetInfo>(sheetsInfo.OrderBy(p => p.Name).ThenBy(p => p.SheetNumber));
            SheetInfoList.Insert(0, defaultSheet);
            // Every row starts with the default entry as its template.
            _createdOptions = placeholderSheets.Select(ph => new CreateFromPlaceholderOptions { Placeholder = ph, Template = defaultSheet }).ToList();
            CreateOptionsCollection = CollectionViewSource.GetDefaultView(_createdOptions);
            CreateOptionsCollection.Filter = FilterSheets;
            CreateOptionsCollection?.Refresh();
            DataChanged();
        }

        #endregion

        #region Private Methods

        private void ApplyAction()
        {
            // Only checked rows are sent, including checked rows that the filter currently hides.
            var selectedOptions = _createdOptions
                .Where(x => x.IsChecked)
                .ToList();

            if (selectedOptions.Count == 0)
                _ = _dialogsService.ShowInfoDialog(Labels.NoSelectedOption);
            else
            {
                // SheetsNewHost always goes out before the option list.
                EventAggregator.Instance.Publish<SheetsNewHost>(new SheetsNewHost());
                EventAggregator.Instance.Publish<List<CreateFromPlaceholderOptions>>(selectedOptions);
            }
        }

        private void RunForSelectedElements(Action<CreateFromPlaceholderOptions> sheetOptionsAction)
        {
            RunForElements(SelectedItems, sheetOptionsAction);
        }

        private void ChangePropertiesForLines(IEnumerable? options, bool value)
        {
            RunForElements(options, option => option.IsChecked = value);
            // The header state and label are recomputed from all rows after the loop, even when
            // only the selected rows changed.
            UpdateAllItemsChecked();
            DataChanged();
        }

        private void ChangeTemplateForLines(IEnumerable? options, SheetInfo template)
        {
            // A null template falls back to the first entry of SheetInfoList, which after
            // Initialize is the default none sheet.
            var templateSheet = template ?? SheetInfoList.FirstOrDefault();
            RunForElements(options, option => option.Template = templateSheet);
        }

        private void RunForElements(IEnumerable? options, Action<CreateFromPlaceholderOptions> sheetOptionsAction)
        {
            // A null selection does nothing. foreach casts every item to
            // CreateFromPlaceholderOptions, so the list may hold only such rows.
            if (_internalUpdateRunning || options == null) return;
            try
            {
                _internalUpdateRunning = true;
                foreach (CreateFromPlaceholderOptions placeholderOption in options)
                {
                    sheetOptionsAction(placeholderOption);
                }
            }
            finally
            {
                _internalUpdateRunning = false;
            }
        }

        private bool FilterSheets(object item)
        {
            if (item is not CreateFromPlaceholderOptions options) return false;

            // A blank search shows every row; otherwise the placeholder name or number must
            // contain the text, matched case-sensitively.
            if (string.IsNullOrWhiteSpace(SearchText)) return true;

            // Predicates.
            return options.Placeholder.Name.Contains(SearchText)
                   || options.Placeholder.SheetNumber.Contains(SearchText);
        }

        private void UpdateAllItemsChecked()
        {
            // Get the number of checked items.
            var countChecked = _createdOptions.Where(x => x.IsChecked).Count();
            // Get the number of all items.
            var countAll = _createdOptions.Count;
            // With 5 rows, 5 checked gives true, 0 gives false and 3 gives null; an empty list
            // gives true, because 0 equals 0.
            if (countChecked == countAll)
            {
                AllItemsChecked = true;
            }
            else if (countChecked <= 0)
            {
                AllItemsChecked = false;
            }
            else
            {
                AllItemsChecked = null;
            }
        }

        private void DataChanged()
        {
            // With 2 of 7 rows checked, the format string receives 2 and then 7.
            LabelString = string.Format(Labels.LandmarkCountOfSelected, _createdOptions.Count(x => x.IsChecked), _createdOptions.Count);
        }

        private static SheetInfo CreateDefaultSheetInfo()
        {
            // Id -1 with an empty template path is the none choice, which becomes every row's
            // initial template.
            return new SheetInfo
            {
                SheetId = -1L,
                Name = Labels.LandmarkNone,
                Template = new SheetTemplate
                {
                    Name = Labels.LandmarkNone,
                    Path = string.Empty
                }
            };
        }

        private void ChangeAllCheckStateAction(bool value)
        {
            ChangePropertiesForLines(_createdOptions, value);
        }

        private void ChangeCheckStateAction(bool value)
        {
            ChangePropertiesForLines(SelectedItems, value);
        }

        private void ChangedPopulateViews(bool value)
        {
            // The view, schedule and legend flags change only the selected rows and do not update
            // the label or the header box.
            RunForSelectedElements(option => option.PopulateViews = value);
        }

        private void ChangeIncludedSchedules(bool value)
        {
            RunForSelectedElements(option => option.KeepSchedules = value);
        }

        private void ChangeIncludedLegends(bool value)
        {
            RunForSelectedElements(option => option.KeepLegends = value);
        }

        private void ChangeTemplateSheetAction(SheetInfo template)
        {
            ChangeTemplateForLines(SelectedItems, template);
        }

        private void ChangeAllTemplateSheetAction(SheetInfo template)
        {
            ChangeTemplateForLines(_createdOptions, template);
        }

        #endregion

        #region Private CollectionView Sort and Filter

        private void SheetInfoCollectionViewRefresh()
        {
            // Guards against SearchText being set before Initialize has built the view.
            if (CreateOptionsCollection == null) return;
            CreateOptionsCollection.Refresh();
        }

        #endregion
    }
}
