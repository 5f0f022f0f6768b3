using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.UI.Models
{
    /// <summary>
    /// Defines the <see cref="TrialModel" />
    /// </summary>
    public class TrialModel : ObservableObject
    {
        public TrialModel()
        {
        }

        private Customer _customer = new Customer();

        /// <summary>
        /// Gets or sets the Customer  
        /// Customer  
        /// </summary>
        public Customer Customer { get => _customer; set => _customer = value; }

        private bool _isSuccess;

        /// <summary>
        /// Gets or sets a value indicating whether IsSuccess  
        /// </summary>
        public bool IsSuccess
        {

            get => _isSuccess;
            set => _isSuccess = value;
        }

        private string _message;

        /// <summary>
        /// Gets or sets the Message  
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
            }

        }

        private ILicense _license;

        /// <summary>
        /// Gets or sets the License  
        /// licence  
        /// </summary>
        public ILicense License { get => _license; set => _license = value; }

        private bool _isTrialExpired;

        /// <summary>
        /// Gets or sets a value indicating whether IsTrialExpired  
        /// </summary>
        public bool IsTrialExpired { get => _isTrialExpired; set => _isTrialExpired = value; }
    }
}
