/*
 * Yes/no dialog whose Message is shown through a binding to RootWindow. Yes returns true from
 * ShowDialog; the cancel button closes without setting DialogResult, which WPF reports as false.
 */
using System.Windows;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.Commons.WindowControl;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Interaction logic for YesNoWindow.xaml
    /// </summary>
    public partial class YesNoWindow : AlneNexWindow, IYesNoDialog
    {
        private string _message;
        public YesNoWindow()
        {
            InitializeComponent();
        }
        public YesNoWindow(string content)
        {
            InitializeComponent();
            this.Message = content;
        }
        public string Message
        {
            get => _message;
            // OnPropertyChanged lets the TextBlock bound to Message refresh when the text is set
            // after construction.
            set
            {
                _message = value;
                OnPropertyChanged();
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
