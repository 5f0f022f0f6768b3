/*
 * Asks the user to confirm: OK sets DialogResult true, Cancel sets it false, and both close the
 * window, so ShowDialog returns that choice.
 */
using AlneNex.One.Commons.WindowControl;
using System.Windows;

namespace AlneNex.RoomPro.UI.Windows;

public partial class WarningWindow : AlneNexWindow {
    public WarningWindow() {
        InitializeComponent();

    }
    private void cancel_Click(object sender , RoutedEventArgs e) {
        DialogResult = false;
        Close();
    }
    private void ok_Click(object sender , RoutedEventArgs e) {
        DialogResult = true;
        Close();
    }
}
