/*
 * Dialog that asks for a sheet set name and tells the caller, through Mode and a true dialog
 * result, whether to save a new set or update an existing one. SaveProfile picks Mode from the OK
 * button's caption. Pressing Enter takes the same path when the name is valid, or when
 * CanSaveSheetSetValidationRule has flagged it only as a warning.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Models.Enums;
using AlneNex.One.SheetGen.UI.ValidationRules;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class NewViewSheetSetWindow : AlneNexWindow, INewViewSheetSet
    {
        string _nameField;
        ObservableCollection<ViewSheetSetInfo> _availableSets;
        SavingMode _mode;
        /// <summary>
        /// A new handler is built on every read. It can always execute and simply runs SaveProfile.
        /// </summary>
        public CommandBase SaveCommand => new CommandBase(SaveProfile, _ => true);
        public string NewName
        {
            get { return _nameField; }
            set
            {
                _nameField = value;
                OnPropertyChanged(nameof(NewName));
            }
        }
        public SavingMode Mode { get => _mode; set => _mode = value; }
        public ObservableCollection<ViewSheetSetInfo> Sets
        {
            get => _availableSets;
            set
            {
                _availableSets = value;
                // The name check compares the typed name with these sets.
                ((CanSaveValidationProperties)Resources["NameCheck"]).SheetsSets = value;
                OnPropertyChanged("Sets");
            }
        }
        Window INewViewSheetSet.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }
        public NewViewSheetSetWindow()
        {
            InitializeComponent();
        }

        bool? INewViewSheetSet.ShowDialog() => base.ShowDialog();
        /// <summary>
        /// Mode follows the button caption: a caption equal to Labels.Save gives Save, and any
        /// other caption gives Update. The caption must therefore already reflect the current name
        /// before this runs.
        /// </summary>
        public void SaveProfile()
        {
            if (OkButton.Content.ToString() == Labels.Save)
                this.Mode = SavingMode.Save;
            else
            {
                this.Mode = SavingMode.Update;
                // The name check's warning keeps an existing set's name from reaching NewName.
                NewName = NameTextBox.Text.Trim();
            }

            this.DialogResult = true;
            Close();
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, so the caller saves
        /// nothing.
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb is null)
                return;

            // Only the first error is inspected. Its type is known only when that error came from
            // CanSaveSheetSetValidationRule; an error from any other rule leaves type null, and
            // Enter then does nothing.
            var val = Validation.GetErrors(tb).FirstOrDefault();
            ErrorType? type = val?.RuleInError is
                              CanSaveSheetSetValidationRule rule
                                  ? rule.Properties.ErrorType
                                  : null;
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (Validation.GetHasError(tb) && type is ErrorType.Warning)
                {
                    SaveProfile();
                    return;
                }
                // With no validation error, the name must still be non-null and non-empty before
                // saving.
                if (!Validation.GetHasError(tb) && NewName != null && NewName != "")
                {
                    SaveProfile();
                }
            }
        }
    }
}
