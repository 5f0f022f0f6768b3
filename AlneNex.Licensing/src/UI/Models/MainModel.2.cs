using CommunityToolkit.Mvvm.ComponentModel;

namespace AlneNex.Licensing.UI.Models
{
    public class MainModel : ObservableObject
    {
        public MainModel()
        {
        }

        private bool _useTrial;

        /// <summary>
        /// Gets or sets a value indicating whether UseTrial  
        /// </summary>
        public bool UseTrial
        {
            get => _useTrial;
            set => SetProperty(ref _useTrial, value);

        }
    }
}
