/*
 * Shows the profile picker in a view-manager or sheet-manager screen. The Source property sets
 * which profiles service becomes the DataContext. It is read only once, when the control loads.
 */
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Commons.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;

namespace AlneNex.One.SheetGen.Profiles;
/// <summary>
/// Interaction logic for ProfileUserControl.xaml
/// </summary>
public partial class ProfileUserControl : UserControl
{
    public ProfileUserControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The default is SheetList, so a control with no Source set gets the sheet manager's profiles
    /// service.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(
            "Source",
            typeof(FeatureSource),
            typeof(ProfileUserControl),
            new UIPropertyMetadata(FeatureSource.SheetList)
        );

    public FeatureSource Source
    {
        get { return (FeatureSource)GetValue(SourceProperty); }
        set { SetValue(SourceProperty, value); }
    }

    /// <summary>
    /// Marking the wheel event handled while the list is closed stops scrolling from changing the
    /// chosen profile. When the list is open, the wheel scrolls it.
    /// </summary>
    private void cmbProfiles_MouseWheel(object sender, MouseWheelEventArgs e)
    {
        e.Handled = !((ComboBox)sender).IsDropDownOpen;
    }

    /// <summary>
    /// A profile picked in the list is announced; a save action picked runs on the profiles service.
    /// </summary>
    private void cmbProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e) =>
        (DataContext as ProfilesService)?.LoadedProfileChanged(Window.GetWindow(this));

    private void cmbSave_SelectionChanged(object sender, SelectionChangedEventArgs e) =>
        (DataContext as ProfilesService)?.SaveOptionChanged((ComboBox)sender, Window.GetWindow(this));

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // The hosting window's view model is initialised before the DataContext is set, and in
        // this order.
        Window.GetWindow(this).GetViewModel().InitializeViewModel();

        this.NotifyLoaded();

        // Only ViewManager picks the view manager's profiles. Every other value falls through to
        // the sheet manager's.
        DataContext = (Source == FeatureSource.ViewManager) ?
            ProfilesService.VMInstance :
            ProfilesService.SGInstance;
    }
}
