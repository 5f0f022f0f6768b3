/*
 * Holds the trial form's customer data and the outcome of a trial request. It derives from
 * ObservableObject, but none of its setters call SetProperty, so changing a value raises no
 * PropertyChanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.UI.Models
{
    
    public class TrialModel: ObservableObject
    {

        /// <summary>
        /// Created with the model, so customer fields can be written without a null check until
        /// Customer itself is set to null.
        /// </summary>
        private Customer customer = new Customer();
        private bool isSuccess;
        private string message;
        private ILicense _license;
        private bool isTrialExpired;

        public TrialModel()
        {

        }

        public Customer Customer
        {
            get
            {
                return this.customer;
            }

            set
            {
                this.customer = value;
            }
        }

        /// <summary>
        /// Reports the outcome of a trial request, alongside Message and License.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return isSuccess;
            }

            set
            {
                isSuccess = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
            }
        }

        public ILicense License
        {
            get
            {
                return this._license;
            }

            set
            {
                this._license = value;
            }
        }

        /// <summary>
        /// Set separately from IsSuccess, so a failed request can be told apart from an expired
        /// trial.
        /// </summary>
        public bool IsTrialExpired
        {
            get
            {
                return this.isTrialExpired;
            }

            set
            {
                this.isTrialExpired = value;
            }
        }
    }
}
