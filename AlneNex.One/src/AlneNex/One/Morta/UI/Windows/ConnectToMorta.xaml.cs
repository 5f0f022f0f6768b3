/*
 * Window for entering the service address: it builds a ConnectToMortaViewModel from the given
 * Login, gives it a reference back to this window and makes it the DataContext. Hyperlinks on the
 * form open in the default browser.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace AlneNex.One.Morta.UI.Windows
{
    /// <summary>
    /// Interaction logic for ConnectToMorta.xaml
    /// </summary>
    public partial class ConnectToMorta : AlneNexWindow
    {
        public ConnectToMorta(Login login)
        {
            InitializeComponent();
            this.SetWindowSize();
            Log.Logger.Write();
            ViewModel = new ConnectToMortaViewModel(login);
            ViewModel.Window = this;
            this.DataContext = ViewModel;
            Log.Logger.Write();
        }

        public ConnectToMortaViewModel? ViewModel { get; set; }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // On .NET 8, Process.Start needs UseShellExecute set to true to open a URL in the
            // default browser instead of failing.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
