/*
 * Dialog for saving a profile, bound to whichever view model the caller passes in. Pressing Escape
 * closes it.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.WindowControl;
using System.Windows;
using System.Windows.Input;

namespace AlneNex.One.SheetGen.Profiles;
/// <summary>
/// Interaction logic for SaveProfileDialog.xaml
/// </summary>
public partial class SaveProfileDialog : AlneNexWindow
{
    public SaveProfileDialog(ViewModelBase vm)
    {
        InitializeComponent();
        DataContext = vm;
    }

    /// <summary>
    /// PreviewKeyDown is used so Escape still closes the window while a child control has focus.
    /// </summary>
    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if(e.Key == Key.Escape)
        {
            Close();
        }
    }
}
