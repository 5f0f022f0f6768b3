/*
 * Holds the customer details taken at activation, and only the e-mail address is validated.
 * Setting Email stores the value through SetProperty, clears earlier Email errors, and adds a
 * localized error if the base class's CanValidateText check fails. The Validate override accepts
 * an address that matches a simple pattern, or one that is blank. Every other property is a bare
 * field, so setting it raises no change notification and records no error.
 */
using AlneNex.License;
using AlneNex.License.ErrorTemplate;
using System.Diagnostics.CodeAnalysis;

namespace AlneNex.Licensing.Contracts
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Start", "D0000:Add XML comment for publicly visible type or member", Justification = "<Pending/Not Required>")]
    public class Customer : ValidationViewModelBase
    {
        private string _email;
        private string _firstName;
        private string _lastName;
        private string _company;

        private string _phone;
        private string _reference;
        private string _address;
        private string _city;
        private string _state;
        private string _country;
        private string _postcode;
        private string _metadata;

        public Customer() { }

        public Customer(string email) { Email = email; }

        public string Email
        {
            get => _email;
            set
            {
                // The value is stored before any checks run, because Validate reads the Email
                // property rather than its value argument.
                SetProperty(ref _email, value, propertyName: nameof(Email));
                // Clearing first means an error from an earlier invalid value does not remain once
                // a valid one is set.
                ClearErrors(nameof(Email));
                if (!CanValidateText(nameof(Email), value))
                {
                    // The message comes from LocalizationHelper and is marked with
                    // ErrorType.Error.
                    AddError(nameof(Email), LocalizationHelper.InvalidMailId, ErrorType.Error);
                }
            }
        }

        public string FirstName
        {
            get => _firstName;
            set => _firstName = value;
        }

        public string LastName
        {
            get => _lastName;
            set => _lastName = value;
        }

        public string Company
        {
            get => _company;
            set => _company = value;
        }

        public string Phone
        {
            get => _phone;
            set => _phone = value;
        }

        public string Reference
        {
            get => _reference;
            set => _reference = value;
        }

        public string Address
        {
            get => _address;
            set => _address = value;
        }

        public string City
        {
            get => _city;
            set => _city = value;
        }

        public string State
        {
            get => _state;
            set => _state = value;
        }

        public string Country
        {
            get => _country;
            set => _country = value;
        }

        public string Postcode
        {
            get => _postcode;
            set => _postcode = value;
        }

        public string Metadata
        {
            get => _metadata;
            set => _metadata = value;
        }

        /// <summary>
        /// Returns true for every property except Email, and ignores the value argument.
        /// </summary>
        public override bool Validate(string propertyName, object value)
        {
            bool isValid = true;
            if (propertyName.EqualsText(nameof(Email)))
            {
                var emailRegEx = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
                // A blank or whitespace-only address counts as valid, so the field may be left
                // empty without an error.
                isValid = Email.IsMatching(emailRegEx) || Email.IsEmptyOrWhiteSpace();
            }
            return isValid;
        }
    }
}
