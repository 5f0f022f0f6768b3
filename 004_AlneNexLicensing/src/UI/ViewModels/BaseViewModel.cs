/*
 * Shared base holding Title and ProductName as plain fields, so setting them raises no
 * ObservableObject change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        string title;
        string productName;

        public string Title { get => title; set => title = value; }

        public string ProductName { get => productName; set => productName = value; }
    }
}
