/*
 * A modal dialog for choosing whether to skip or ungroup grouped elements. OK sets result to true
 * and closes; Cancel closes without setting it. SkipGroup reads the first radio button, which the
 * XAML checks by default.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Revit.GroupHelper
{
    /// <summary>
    /// Interaction logic for GroupOption.xaml
    /// </summary>
    public partial class GroupOption : AlneNexWindow
    {
        #region Constructor

        public GroupOption()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Fields

        public bool SkipGroup => SkipGroupRadioButton.IsChecked == true;

        #endregion

        #region Methods

        /// <summary>
        /// Leaves result as it was, which GroupHandler.GetGroupOption treats as a cancel.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            result = true;
            Close();
        }

        #endregion
    }
}
