using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
using System.Text.RegularExpressions;

namespace AlneNex.Licensing.UI.Models
{
    /// <summary>
    /// Defines the <see cref="LoginModel" />
    /// </summary>
    public class LoginModel : ValidationViewModelBase
    {
        public LoginModel()
        {
            ErrorMessage = string.Empty;
        }

        private string _errorMessage;

        /// <summary>
        /// Gets or sets the ErrorMessage  
        /// </summary>
        public string ErrorMessage
        {

            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        private string _userName;

        /// <summary>
        /// Gets or sets the UserName  
        /// UserName  
        /// </summary>
        public string UserName
        {
            get => _userName;
            set
            {
                SetProperty(ref _userName, value);
                ClearErrors(nameof(UserName));

                if (!Validate(nameof(UserName), value))
                {
                    AddError(nameof(UserName), LangDictCommon.EnterValidEmail, ErrorType.Error);
                }
            }
        }

        private string _password;

        /// <summary>
        /// Gets or sets the Password  
        /// </summary>
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
            }
        }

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
        /// </summary>
        public ILicense License { get => _license; set => _license = value; }

        /// <summary>
        /// The Validate
        /// </summary>
        /// <param name="propertyName">The propertyName<see cref="string"/></param>
        /// <param name="value">The value<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Validate(string propertyName, object value)
        {
            bool valid = true;
            if (propertyName == nameof(UserName))
            {
                string email_pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
                valid = string.IsNullOrEmpty(UserName) || Regex.IsMatch(UserName, email_pattern);
            }

            return valid;
        }
    }
}
