/*
 * Tells the user an export has finished and can open the output folder. The caller fills Message
 * and FilePath, then shows the window.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.ViewModels;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    /// <summary>
    /// Interaction logic for ExportFinished.xaml
    /// </summary>
    public partial class ExportFinished : AlneNexWindow, IExportFinished
    {
        private string _message;
        private string _filePath;


        public ExportFinished()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises change notification so text bound to Message updates even after the window is
        /// shown; FilePath raises none.
        /// </summary>
        public string Message { get => _message; set { _message = value; OnPropertyChanged(nameof(Message)); } }
        public string FilePath { get => _filePath; set => _filePath = value; }

        public void SetViewModel(object vm)
        {
            DataContext = vm;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the folder at FilePath and then closes the window, so FilePath must be set before
        /// the user presses OK.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Path.GetDirectoryName(_filePath)) { UseShellExecute = true });
            Close();
        }
    }
}
