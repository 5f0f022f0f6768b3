/*
 * Dialog that asks for a profile name and a description. Cancel closes it.
 */
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Services;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.Profiles;
/// <summary>
/// Interaction logic for NewProfileDialog.xaml
/// </summary>
public partial class NewProfileDialog : AlneNexWindow, INewProfile
{
    public NewProfileDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The focus call waits for Loaded because the text box must be in a shown window before it can
    /// take keyboard focus.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        NameTextBox.Focus();
    }

    /// <summary>
    /// Save hands the typed name back to the profiles service.
    /// </summary>
    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is ProfilesService service && !string.IsNullOrWhiteSpace(service.SavedProfileName))
            service.ApplySaveAs(this, "Save");
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
