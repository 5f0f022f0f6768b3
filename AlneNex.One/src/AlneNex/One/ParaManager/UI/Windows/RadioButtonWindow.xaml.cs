/*
 * Shows a message above two caller-labelled radio buttons, laid out side by side or stacked, and
 * closes with a true dialog result from the confirm button. All set-up happens after
 * InitializeComponent, because the named controls exist only once the markup is loaded.
 */
using System.Windows;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for RadioButtonWindow.xaml
    /// </summary>
    public partial class RadioButtonWindow : AlneNexWindow
    {
        /// <summary>
        /// create an instance of <see cref="RadioButtonWindow"/>
        /// </summary>
        /// <include file='../../../Docs/AlneNex.One.xml' path='docs/LicensedMembers/member[@name="RadioButtonWindow_Constructor"]/remarks'/>
        public RadioButtonWindow(string content, string radio1, string radio2, bool isHorizontal, bool isSecondRdByDefault = false)
        {
            InitializeComponent();

            MessageText.Text = content;
            FirstRadioButton.Content = radio1;
            SecondRadioButton.Content = radio2;
            // Only the second option is preselected here; when the flag is false, this code ticks
            // neither button.
            if (isSecondRdByDefault)
            {
                SecondRadioButton.IsChecked = true;
            }
            if (isHorizontal)
            {
                OrientationPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            }
            else
            {
                OrientationPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
                OrientationPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // This is the only place a true result is set; closing the window any other way makes
            // ShowDialog return false.
            DialogResult = true;
            Close();
        }
    }
}
