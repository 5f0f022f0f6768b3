/*
 * Shows a centred modal confirmation message. Yes sets DialogResult to true before closing, while
 * Cancel closes without setting it, so ShowDialog then returns false.
 */
using AlneNex.One.Commons.WindowControl;
using System.Windows;
using System.Windows.Interop;

namespace AlneNex.One.Commons.UI.Windows;

/// <summary>
/// Interaction logic for YesNoWindow.xaml
/// </summary>
public partial class YesNoWindow : AlneNexWindow
{
    public YesNoWindow(string content)
    {
        InitializeComponent();
        MessageText.Text = content;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    internal static void ShowMessage(string message)
    {
        bool? dialogResult = new YesNoWindow(message).ShowDialog();
    }

    private void btnYes_Click(object sender, RoutedEventArgs e)
    {
        // ShowDialog returns this value, which is how a caller detects the Yes choice.
        DialogResult = true;
        this.Close();
    }
}
