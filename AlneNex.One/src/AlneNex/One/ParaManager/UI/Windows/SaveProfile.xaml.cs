/*
 * Asks for a new profile name and enables saving only for a non-blank name that is not already in
 * the given list, compared without regard to case. Saving stores the typed text in ProfileName and
 * closes the window. Cancel leaves ProfileName null.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.WindowControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for SaveProfile.xaml
    /// </summary>
    public partial class SaveProfile : AlneNexWindow
    {
        #region Constructor
        private string _profileName;
        private readonly List<string> _namesInUsed;

        public SaveProfile(List<string> names)
        {
            // Lower-cased once here so that CanExecute matches "Default" against "default".
            // Surrounding spaces are kept, so " default" counts as a new name.
            _namesInUsed = names.Select(x => x.ToLower()).ToList();
            InitializeComponent();
            // Lets the button's SaveCommand binding resolve against this window.
            SaveButton.DataContext = this;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

        }
        #endregion

        #region Properties
        public string ProfileName
        {
            get
            {
                return _profileName;
            }

            set
            {
                _profileName = value;
            }
        }
        #endregion

        #region Functions
        #region ClickEvents
        //To Cancel
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
        #endregion
        #region Commands
        public CommandBase SaveCommand
        {
            get { return new CommandBase(() => Execute(),
                (G) => CanExecute(G)); }
        }
        void Execute()
        {
            ProfileName = NameBox.Text;
            Close();
        }
        bool CanExecute(object parameter)
        {
            // A taken name shows the warning. A blank name returns false and leaves ErrorText as
            // it was.
            if (!_namesInUsed.Contains(NameBox.Text.ToLower()) && !string.IsNullOrWhiteSpace(NameBox.Text))
            {
                ErrorText.Text = "";
                return true;
            }
            if (!string.IsNullOrWhiteSpace(NameBox.Text))
                ErrorText.Text = AlneNex.One.LanguageDictionary.LangDictCommon.ThisNameAlreadyExists;



            return false;
        }
        #endregion
    }
}
