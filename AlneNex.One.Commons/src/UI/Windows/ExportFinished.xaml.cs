/*
 * Confirms a finished export and offers to open the exported path. Each constructor stores the
 * target path and sets the message, the button captions and optionally a command. The Open button
 * passes the path on only when it exists as a file or folder, and every button closes the window.
 */
using System.IO;
using System.Windows;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for ExportFinished.xaml
    /// </summary>
    public partial class ExportFinished : AlneNexWindow
    {
        private readonly string m_FilePath;

        /// <summary>
        /// Keeps the path exactly as given, along with the default message and captions from the
        /// markup. The other constructors normalize the path with Path.GetFullPath, which resolves
        /// a relative path against the current directory.
        /// </summary>
        public ExportFinished(string filePath)
        {
            m_FilePath = filePath;
            InitializeComponent();
        }

        public ExportFinished(
            string message, string filePath)
        {
            InitializeComponent();
            m_FilePath = Path.GetFullPath(filePath);
            MessageText.Text = message;
        }
        public ExportFinished(
            string message, string filePath, string buttonContent)
        {
            InitializeComponent();
            m_FilePath = Path.GetFullPath(filePath);
            MessageText.Text = message;
            OkButton.Content = buttonContent;

        }
        public ExportFinished(
            string message, string filePath, string buttonContent, string secondButtonContent, CommandBase buttonCommand)
        {
            InitializeComponent();
            m_FilePath = Path.GetFullPath(filePath);
            MessageText.Text = message;
            OkButton.Content = buttonContent;

            // The Close button is relabelled and bound to buttonCommand, so besides running that
            // command it still closes the window through btnCancel_Click.
            CancelButton.Content = secondButtonContent;
            CancelButton.Command = buttonCommand;

        }
        public void HideCancelButton()
        {
            CancelButton.Visibility = Visibility.Collapsed;
        }

        public void SetAdditionalAction(string buttonContent, CommandBase command)
        {
            // An empty caption or a null command keeps the button collapsed, so calling this again
            // with empty input hides an action shown earlier.
            if (string.IsNullOrEmpty(buttonContent) || command is null)
            {
                AdditionalActionButton.Visibility = Visibility.Collapsed;
                return;
            }

            AdditionalActionButton.Content = buttonContent;
            AdditionalActionButton.Command = command;
            AdditionalActionButton.Visibility = Visibility.Visible;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.TryCloseWindow();
        }

        private void btnAdditionalAction_Click(object sender, RoutedEventArgs e)
        {
            this.TryCloseWindow();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The path is passed on only when it names an existing file or directory; otherwise
            // the dialog simply closes.
            if (File.Exists(m_FilePath) || Directory.Exists(m_FilePath))
                m_FilePath.LanhCheckFileExist();

            this.TryCloseWindow();
        }
    }
}
