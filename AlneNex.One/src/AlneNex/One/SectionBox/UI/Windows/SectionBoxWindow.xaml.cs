/*
 * Relays the window's input to the view model. The buffer box gets the formula prefix as the user
 * types, Enter and loss of focus commit the buffer, and Escape reverts it. Ticking duplication
 * moves focus to the box, and a button press while duplicating first pushes the box text through
 * its binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SectionBox.ViewModels;

namespace AlneNex.One.SectionBox.UI.Windows;

/// <summary>
/// Interaction logic for SectionBoxWindow.xaml
/// </summary>
public partial class SectionBoxWindow
{
    public SectionBoxWindow(string pluginName)
    {
        InitializeComponent();
        Title = pluginName;
        Icon = BitmapFrame.Create(Properties.Resources.AlneNex.ToBitmap().PngBitmapSourceStream());
    }
    
    private void IsDupChb_Checked(object sender, RoutedEventArgs e)
    {
        BufferTextBox.Focus();
    }

    /// <summary>
    /// Adds the formula prefix to the typed text when the view model
    /// provides one, and keeps the caret at the end of the text.
    /// </summary>
    private void BufferTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is not TextBox textBox) return;
        if (DataContext is not SectionBoxViewModel viewModel) return;

        if (!viewModel.TryAddFormulaPrefix(textBox.Text, out string candidate))
        {
            return;
        }
        textBox.Text = candidate;
        // Assigning Text puts the caret back at the start, so it is moved to the end to let typing
        // continue.
        textBox.CaretIndex = textBox.Text.Length;
    }

    private void BufferTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (DataContext is not SectionBoxViewModel viewModel) return;

        if (e.Key == Key.Enter)
        {
            // The key is not marked handled, so Enter and Escape still reach the window
            // afterwards.
            viewModel.CommitBuffer();
        }
        else if (e.Key == Key.Escape)
        {
            viewModel.RevertBuffer();
        }
    }

    private void BufferTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        if (DataContext is not SectionBoxViewModel viewModel) return;

        viewModel.CommitBuffer();
    }

    private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (IsDupChb.IsChecked != true)
            return;

        BindingExpression be = BufferTextBox
            .GetBindingExpression(TextBox.TextProperty);

        // UpdateSource pushes the text to the view model and runs its validation rules before the
        // click; a press on a button that is not the default is then cancelled, while the default
        // button still clicks.
        be?.UpdateSource();
        if (sender is Button {IsDefault: false})
            e.Handled = true;
    }
}
