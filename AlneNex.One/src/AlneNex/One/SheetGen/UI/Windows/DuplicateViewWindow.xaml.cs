/*
 * Asks the view manager how many copies of each chosen view to make. OK keeps the number and
 * closes with a true result; text that is no number, or below 1, makes one copy. Cancel closes
 * with false.
 */
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class DuplicateViewWindow : AlneNexWindow, IDuplicateView
    {
        public DuplicateViewWindow()
        {
            InitializeComponent();
            Title = Labels.DuplicateViews;
            CopiesLabel.Text = Labels.NumberOfCopies;
            OkButton.Content = Labels.Ok;
            CancelButton.Content = Labels.Cancel;
        }

        public int NumberOfCopies { get; set; } = 1;

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            NumberOfCopies = int.TryParse(CopiesBox.Text, out int copies) && copies > 0 ? copies : 1;
            DialogResult = true;
        }
    }
}
