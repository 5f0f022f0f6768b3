/*
 * Sign-in view code that opens its hyperlinks through the shell and empties the login model's Password
 * each time the control loads.
 */
using AlneNex.Licensing.UI.ViewModels;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace AlneNex.Licensing.UI.Views.UserControls
{
    public partial class SignInUserControl : BaseUserControl
    {
        public SignInUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UseShellExecute hands the URL to the system's default handler, and marking the event
        /// handled stops the Hyperlink from navigating by itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri);
            sInfo.UseShellExecute = true;
            Process.Start(sInfo);
            e.Handled = true;
        }

        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast is to the concrete LoginViewModel, so any other DataContext or null leaves
            // Password unchanged.
            var dataContext = DataContext as LoginViewModel;
            if (dataContext != null)
            {
                dataContext.Model.Password = string.Empty;
            }
        }
    }
}
