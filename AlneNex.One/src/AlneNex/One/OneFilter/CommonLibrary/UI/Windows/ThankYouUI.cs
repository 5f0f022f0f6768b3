/*
 * The small closing dialog that CompletedMessage opens after an export (written from its caller):
 * a centred window with its one line of text and an OK button that closes it.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.OneFilter.CommonLibrary.UI.Windows;

public class ThankYouUI : AlneNexWindow
{
    public ThankYouUI()
    {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        SizeToContent = SizeToContent.WidthAndHeight;
        var ok = new Button { Content = "OK", IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
        ok.Click += (s, e) => Close();
        var panel = new StackPanel { Margin = new Thickness(16) };
        panel.Children.Add(new TextBlock { Text = Labels.EXPORT_COMPLETE });
        panel.Children.Add(ok);
        Content = panel;
    }
}
