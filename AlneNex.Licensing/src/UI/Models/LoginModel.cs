/*
 * Holds the sign-in form's fields and checks UserName as an e-mail address each time it is set.
 * UserName and ErrorMessage raise change notifications through SetProperty. Password, IsSuccess,
 * Message and License are plain stored values that raise none. Validation errors are recorded with
 * the ValidationViewModelBase helpers ClearErrors, ValidateGeneric and SetError.
 */
using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.UI.Models
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    

    public class LoginModel: ValidationViewModelBase
    {
        private string _userName;
        private string errorMessage;
        private string password;
        private bool isSuccess;
        private string message;
        private ILicense license;

        public LoginModel()
        {
            // ErrorMessage starts as an empty string rather than null.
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
               
                // Clears earlier UserName errors first, so a corrected address does not keep a
                // stale message; when ValidateGeneric rejects the value, the UserNameRequired text
                // is recorded with ErrorType.Error.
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
        /// Only UserName has a rule, and every other property passes. It reads the UserName
        /// property rather than value, so it checks what the setter has already stored.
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
