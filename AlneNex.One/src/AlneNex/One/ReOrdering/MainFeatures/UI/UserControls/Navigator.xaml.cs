/*
 * Shows a category tree with a check-all box. Check-all clicks go to the DataContext, and loading
 * initializes the host window's view model.
 */
using AlneNex.One.ReOrdering.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.MainFeatures.UI.UserControls;

/// <summary>
/// Interaction logic for Navigator.xaml
/// </summary>
public partial class Navigator
{
    public static readonly DependencyProperty IsCheckEnabledProperty =
        DependencyProperty.Register(nameof(IsCheckEnabled), typeof(bool), typeof(Navigator));

    public bool IsCheckEnabled
    {
        get => (bool)GetValue(IsCheckEnabledProperty);
        set => SetValue(IsCheckEnabledProperty, value);
    }

    public Navigator()
    {
        // This is the default, and a value set where the control is used replaces it.
        IsCheckEnabled = true;

        InitializeComponent();
    }

    private void chkAllCategory_Click(object sender, RoutedEventArgs e)
    {
        // A null state is forced to false. AllItemsChecked is then resolved at run time on the
        // DataContext, which must expose it.
        var chkBoxSender = (CheckBox)e.Source;
        if (chkBoxSender.IsChecked is null)
        {
            chkBoxSender.IsChecked = false;
        }

        ((dynamic)DataContext).AllItemsChecked();
    }

    private void navcontrol_Loaded(object sender, RoutedEventArgs e)
    {
        // This runs on every Loaded event, and the view model is initialized before NotifyLoaded.
        Window.GetWindow(this).GetViewModel().InitializeViewModel();
        this.NotifyLoaded();
    }
}
