/*
 * Modal window that tells the user an export is complete, centered on screen and optionally owned
 * by the window that contains a given element.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.OneFilter.CommonLibrary.UI.Windows;

/// <summary>
/// Interaction logic for CompletedMessage.xaml
/// </summary>
public partial class CompletedMessage
{
	public CompletedMessage()
	{
		InitializeComponent();
		WindowStartupLocation = WindowStartupLocation.CenterScreen;
	}

	/// <summary>
	/// Closes this message before opening the thank-you dialog modally.
	/// </summary>
	private void btnCancel_Click(object sender, RoutedEventArgs e)
	{
		Close();
		new ThankYouUI().ShowDialog();

	}

	internal static void LoadMessage()
	{
		new CompletedMessage().ShowDialog();
	}

	internal static void LoadMessage(DependencyObject owner)
	{
		var message = new CompletedMessage();
		// GetWindow walks up from any element to its hosting window, so callers can pass a control
		// instead of a window.
		message.Owner = Window.GetWindow(owner);
		message.ShowDialog();
	}

	private void AlneNexWindow_Loaded(object sender, RoutedEventArgs e)
	{
		messageTextBlock.Text = $"{Labels.EXPORT_COMPLETE}!";
	}
}
