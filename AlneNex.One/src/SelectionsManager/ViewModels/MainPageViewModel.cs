/*
 * Main page view model with no members beyond what ViewModelBase provides.
 */
using AlneNex.One.Commons.ViewModels;

namespace SelectionsManager.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public MainPageViewModel()
        {
        }
    }
}
