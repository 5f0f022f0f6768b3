/*
 * Top-level dialog view model that switches between the template tab and the placeholder tab and
 * keeps them linked. Choosing a template sheet on the first tab sets it as the template for every
 * placeholder row. Initialize feeds the same sheet list to both tabs, so the template choices
 * match on each.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;

namespace Support
{
    class MainViewModel2 : ViewModelBase, ISheetCreationDialogViewModel
    {
        #region Private Fields

        private int _selectedTabIndex;
        private ICommonViewModel _currentViewModel;
        private readonly ICreateFromTemplateViewModel<SheetInfo> _fromTemplateControlViewModel;
        private readonly ISheetSelectionViewModel _fromPlaceholdersControlViewModel;

        #endregion

        #region Constractors

        public MainViewModel2(ICreateFromTemplateViewModel<SheetInfo> fromTemplateControlViewModel, ISheetSelectionViewModel fromPlaceholdersControlViewModel)
        {
            // Starts on the template tab, which matches the default tab index of 0.
            CurrentViewModel = _fromTemplateControlViewModel = fromTemplateControlViewModel;
            _fromPlaceholdersControlViewModel = fromPlaceholdersControlViewModel;
            // Listens to the options object rather than the tab view model, so any template change
            // on the first tab reaches the placeholder rows.
            FromTemplateControlViewModel.CreateOptions.PropertyChanged += CreateFromTemplateViewModelPropertyChanged;
        }

        #endregion

        #region Public Properties

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                if (SetProperty(ref _selectedTabIndex, value))
                {
                    // Index 0 and 1 pick a tab view model; any other index keeps the current one.
                    CurrentViewModel = _selectedTabIndex switch
                    {
                        0 => FromTemplateControlViewModel,
                        1 => FromPlaceholdersControlViewModel,
                        _ => _currentViewModel,
                    };
                }
            }
        }
        public ICommonViewModel CurrentViewModel
        {
            get => _currentViewModel;
            set => SetProperty(ref _currentViewModel, value);
        }
        public ICreateFromTemplateViewModel<SheetInfo> FromTemplateControlViewModel => _fromTemplateControlViewModel;
        public ISheetSelectionViewModel FromPlaceholdersControlViewModel => _fromPlaceholdersControlViewModel;
        #endregion

        #region Public Methods

        public void Initialize(IList<SheetInfo> sheetsInfo, IList<PlaceholderSheet> placeholderSheets, SheetInfo selectedSheet)
        {
            FromTemplateControlViewModel.Initialize(sheetsInfo, selectedSheet);
            FromPlaceholdersControlViewModel.Initialize(sheetsInfo, placeholderSheets);
        }

        #endregion

        #region Private Methods

        private void CreateFromTemplateViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Template"))
            {
                // sender is cast to CreateSheetOptions<SheetInfo>, so this handler may only be
                // attached to that options object.
                FromPlaceholdersControlViewModel.ChangeAllTemplateSheetCmd.Execute(((CreateSheetOptions<SheetInfo>)sender).Template);
            }
        }

        #endregion
    }
}
