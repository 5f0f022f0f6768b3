using System.Windows;
using AlneNex.Licensing.UI.ViewModels;

namespace AlneNex.Licensing.UI.Views.UserControls
{
    public partial class LoginUserOffLineControl : BaseUserControl
    {
        public LoginUserOffLineControl()
        {
            this.InitializeComponent();
        }

        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var mainViewModel = this.DataContext as OfflineLicenseViewModel;

            if (mainViewModel != null)
            {
                mainViewModel.Model.Password = string.Empty;
            }
        }
    }
}
