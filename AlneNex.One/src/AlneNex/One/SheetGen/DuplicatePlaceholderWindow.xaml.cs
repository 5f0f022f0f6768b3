/*
 * Shows a modal prompt with a text box for placeholder text; OK and Cancel share one handler that
 * only closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Interaction logic for DuplicatePlaceholderWindow.xaml
    /// </summary>
    public partial class DuplicatePlaceholderWindow : AlneNexWindow
    {
        public DuplicatePlaceholderWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to both buttons, so it cannot tell which one was pressed, and it sets no
        /// DialogResult.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
