/*
 * Shows a message with a single OK button: OK sets DialogResult to true, and closing any other way
 * leaves ShowDialog returning false.
 */
using AlneNex.One.Commons.WindowControl;
using System.Windows;

namespace AlneNex.One.Commons.UI.Windows;

public partial class PromptDialog : AlneNexWindow
{
    public PromptDialog(string message)
    {
        InitializeComponent();
        MessageText.Text = message;
    }

    private void btnOk_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }
}
