/*
 * Tells the user an export has finished. The text block binds by element name to Message, and OK
 * opens the folder for FilePath and then closes the window. The explicit IExportFinished members
 * pass through to the window's own start location, owner and modal display.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Interaction logic for ExportFinished.xaml
    /// </summary>
    public partial class ExportFinished : AlneNexWindow, IExportFinished
    {
        public ExportFinished()
        {
            InitializeComponent();
        }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                // The notification lets the bound text block update when Message is set after the
                // window is built.
                OnPropertyChanged(nameof(Message));
            }
        }


        private string _filePath;
        public string FilePath
        {
            get => _filePath;
            // Raises no notification; FilePath is only read when OK is clicked.
            set => _filePath = value;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", System.IO.Path.GetDirectoryName(FilePath) ?? string.Empty);
            Close();
        }


        WindowStartupLocation IExportFinished.WindowStartupLocation { get => WindowStartupLocation; set => WindowStartupLocation = value; }

        Window IExportFinished.Owner { get => Owner; set => Owner = value; }

        bool? IExportFinished.ShowDialog()
        {
            return ShowDialog();
        }
    }
}
