/*
 * Holds the offline-activation form's fields and the result of an activation attempt, and checks
 * UserName as an e-mail address each time it is set. ActivateOfflineCommand reads UserName and
 * writes Message, IsSuccess and License. Only UserName and ErrorMessage raise change
 * notifications; the other setters store their values silently.
 */
using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.UI.Models
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    public class OfflineLicenseModel : ValidationViewModelBase
    {
        private string _userName;
        private string errorMessage;
        private string password;
        private bool isSuccess;
        private string message;
        private ILicense license;

        public OfflineLicenseModel()
        {
            // ErrorMessage starts empty rather than null.
            this.ErrorMessage = string.Empty;
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                SetProperty(ref errorMessage, value);
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                SetProperty(ref _userName,value);
               
                // Old UserName errors are removed before the new check, so fixing the address
                // clears its message; if ValidateGeneric fails, UserNameRequired is recorded as an
                // ErrorType.Error.
                ClearErrors(nameof(UserName));
                if (!ValidateGeneric(nameof(UserName),value))
                {
                    SetError(nameof(UserName), Resources.ValidationMessages.UserNameRequired, ErrorType.Error);
                }
               
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                password = value;
            }
        }

        public bool IsSuccess
        {
            get
            {
                return this.isSuccess;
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
                return message;
            }

            set
            {
                message = value;
            }
        }

        public ILicense License
        {
            get
            {
                return license;
            }

            set
            {
                license = value;
            }
        }

  

        /// <summary>
        /// Any property other than UserName is valid. The check uses the stored UserName property,
        /// not the value argument, which is why the setter stores before it validates.
        /// </summary>
        public override bool Validate(string propertyName, object value)
        {
            bool isValid = true;
            
            if(propertyName==nameof(UserName))
            {
                string pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
                isValid = string.IsNullOrEmpty(UserName) || System.Text.RegularExpressions.Regex.IsMatch(UserName, pattern);
            }
            return isValid;
        }
    }
}
