/*
 * Wraps a placeholder-sheet template picker: Initialize, the label and Apply all pass straight
 * through to the inner view model.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.ViewModels;
using System.Collections.Generic;
using System.Windows.Input;

namespace Support
{
    class PlaceholderPanelViewModel : ViewModelBase, ISheetTemplateCreationViewModel, ICommonViewModel
    {
        public PlaceholderPanelViewModel(ICreateFromTemplateViewModel<PlaceholderSheet> fromTemplateControlViewModel)
        {
            FromTemplateControlViewModel = fromTemplateControlViewModel;
            ApplyCmd = new CommandBase(ApplyAction);
        }
        public ICommand ApplyCmd { get; }
        /// <summary>
        /// Read from the inner view model on each get; this class raises no change notification of
        /// its own for it.
        /// </summary>
        public string LabelString { get => FromTemplateControlViewModel.LabelString; }
        public ICreateFromTemplateViewModel<PlaceholderSheet> FromTemplateControlViewModel { get; }

        public void Initialize(IList<PlaceholderSheet> placeholderSheets, PlaceholderSheet selectedSheet)
            => FromTemplateControlViewModel.Initialize(placeholderSheets, selectedSheet);

        /// <summary>
        /// Runs the inner apply command, which takes no parameter.
        /// </summary>
        private void ApplyAction() => FromTemplateControlViewModel.ApplyCmd.Execute(null);
    }
}
