/*
 * Shared base holding Title and ProductName as plain fields, so setting them raises no
 * ObservableObject change notification.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.Contracts;
using CommunityToolkit.Mvvm.ComponentModel;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        string title;
        string productName;

        public BaseViewModel()
        {
        }

        /// <summary>
        /// Names the product and its host from the configuration, as the login screen does.
        /// </summary>
        public BaseViewModel(Configuration configuration)
        {
            ProductName = $"{configuration.ProductName} {configuration.ProductVersion}";
            Title = $"{configuration.MainProductName} {configuration.RevitVersion}";
        }

        /// <summary>
        /// Started by the screens when they are built; a screen with nothing to load keeps this.
        /// </summary>
        public virtual Task InitializeAsync(object parameter) => Task.CompletedTask;

        public string Title { get => title; set => title = value; }

        public string ProductName { get => productName; set => productName = value; }
    }
}
