/*
 * Modal notice after an export that shows a message and, on OK, opens the exported file; Cancel
 * only closes it.
 */
using System.Diagnostics;
using System.Windows;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.OneFilter.CommonLibrary.UI.Windows;

/// <summary>
///     Interaction logic for ExportFinished.xaml
/// </summary>
public partial class ExportFinished
{
  private readonly string _filePath;
  private readonly string _message;

  public ExportFinished(string message, string file_path)
  {
    _message = message;
    _filePath = file_path;
    InitializeComponent();
  }

  private void Window_Loaded(object sender, RoutedEventArgs e)
  {
    messageTextBlock.Text = _message;
  }

  private void btnCancel_Click(object sender, RoutedEventArgs e)
  {
    Close();
  }

  private void btnOk_Click(object sender, RoutedEventArgs e)
  {
    // In .NET 8 UseShellExecute must be true for a file path to open in the program the system
    // associates with its type.
    Process.Start(new ProcessStartInfo(_filePath) { UseShellExecute = true });
    Close();
  }
}
