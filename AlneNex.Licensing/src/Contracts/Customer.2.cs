/*
 * Holds a customer's contact details for licensing, and only the e-mail address is checked. Every
 * assignment to Email stores the value, clears earlier errors for that property and then runs the
 * overridden Validate. Validate tests the stored address against a pattern and accepts an empty
 * one. A failed check records one error under the "Email" key, so at most one e-mail error remains
 * after each assignment.
 */
using AlneNex.License.ErrorTemplate;
using System.Text.RegularExpressions;

namespace AlneNex.Licensing.Contracts
{
    /// <summary>
    /// Represents the customer information for licensing.
    /// </summary>
    public class Customer : ValidationViewModelBase
    {
        private string emailAddress;

        /// <summary>
        /// Set up an instance of the customer object with default/non values.
        /// </summary>
        public Customer() { }

        /// <summary>
        /// Set up an instance of the customer object with emil address.
        /// </summary>
        /// <param name="email">
        /// An email address to assign to this customer.
        /// </param>
        public Customer(string email)
        {
            // Going through the property means the constructor runs the same checks as any later
            // assignment.
            Email = email;
        }

        /// <summary>
        /// Gets or sets the email address of the customer.
        /// </summary>
        public string Email
        {
            get => emailAddress;
            set
            {
                // The value is stored first because Validate reads Email rather than its value
                // argument, so it must already see the new address.
                _ = SetProperty(ref emailAddress, value);

                // Clearing first drops an error left by an earlier address, so a corrected value
                // no longer shows as wrong.
                ClearErrors("Email");
                if (!Validate("Email", value))
                {
                    AddError("Email", "Email is required", ErrorType.Error);
                }
            }
        }

        /// <summary>
        /// Gets or sets the firstname of the customer.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the lastname of the customer.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the company of the customer.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the phone contact of the customer.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the reference code.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the customer address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the customer city.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the customer state.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the customer country.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the customer address postcode.
        /// </summary>
        public string Postcode { get; set; }

        /// <summary>
        /// Gets or sets the customer metadata.
        /// To be used for custom requirements or any additional data in this format "var1=val1&var2=val2&var3=val3".
        /// </summary>
        public string Metadata { get; set; }

        /// <inheritdoc />
        public override bool Validate(string propertyName, object value)
        {
            bool result = true;
            if (propertyName.Equals("Email"))
            {
                string pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
                // An empty address counts as valid, so the error appears only for text that is
                // present but malformed.
                result = Regex.IsMatch(Email, pattern) || string.IsNullOrEmpty(Email);
            }

            return result;
        }
    }
}
