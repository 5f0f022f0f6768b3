/*
 * Collects rename settings from the dialog's fields and, on Apply, bundles them into one request
 * that the renaming service applies to each sheet in turn. Clear resets all four fields and raises
 * change notifications so the bound controls empty.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    /// <summary>
    /// ViewModel for adding a single rename logic (prefix/suffix or replace).
    /// </summary>
    internal class SheetRenameViewModel : ViewModelBase
    {
        /// <summary>
        /// The sheet list is held by reference as passed in, so Apply renames whatever it contains
        /// at that moment.
        /// </summary>
        private readonly IList<ISheetModel> _sheetsToRename;
        private readonly ISheetRenamingService _renamingService;
        private string _replaceStr;
        private string _prefix;
        private string _suffix;
        private string _replaceWithStr;

        public SheetRenameViewModel(IList<ISheetModel> sheetsToRename, ISheetRenamingService renamingService)
        {
            _sheetsToRename = sheetsToRename;
            _renamingService = renamingService;
            // Both commands can always execute, whatever the fields hold.
            ApplyCmd = new CommandBase(OnApplyCmd, _ => true);
            ClearCmd = new CommandBase(OnClearCmd, _ => true);
        }

        /// <summary>
        /// The string to be replaced by a text
        /// </summary>
        public string Replace { get => _replaceStr; set => SetProperty(ref _replaceStr, value); }
        /// <summary>
        /// The prefix of a text
        /// </summary>
        public string Prefix { get => _prefix; set => _prefix = value; }
        /// <summary>
        /// The suffix of a text
        /// </summary>
        public string Suffix { get => _suffix; set => _suffix = value; }
        /// <summary>
        /// The text which will be substituted
        /// </summary>
        public string ReplaceWith { get => _replaceWithStr; set => _replaceWithStr = value; }

        public ICommand ApplyCmd { get; }
        public ICommand ClearCmd { get; }

        private void OnApplyCmd()
        {
            // Arguments go in the order prefix, suffix, the text to find, then its replacement.
            var req = new RenameRequest(Prefix, Suffix, Replace, ReplaceWith);
            // The same request is applied to every sheet in list order.
            foreach (var sheet in _sheetsToRename)
                _renamingService.Rename(sheet, req);
        }

        private void OnClearCmd()
        {
            Prefix = Suffix = ReplaceWith = Replace = string.Empty;
            // Only Replace raises its own change notification through SetProperty, so the other
            // three are raised here for the view to show the cleared values.
            OnPropertyChanged(nameof(Prefix));
            OnPropertyChanged(nameof(Suffix));
            OnPropertyChanged(nameof(ReplaceWith));
        }
    }
}
