/*
 * Bindable warning entry: each property setter stores its value and then raises a change
 * notification through ModelBase so WPF bindings refresh.
 */
using AlneNex.One.Commons.Models;

namespace Support
{
    /// <summary>
    /// Represents a warning entry with a number and a message.
    /// Inherits from <see cref="ModelBase"/> to support property change notifications, enabling WPF data binding.
    /// </summary>
    internal class MessageModel : ModelBase
    {
        private string _number;
        private string _message;

        /// <summary>
        /// Gets or sets the warning number or identifier.
        /// </summary>
        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
                // Raised on every assignment, even when the value is unchanged; it follows the
                // field write so listeners read the new value.
                OnPropertyChanged(nameof(Number));
            }
        }

        /// <summary>
        /// Gets or sets the detailed warning message describing the issue.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                // nameof keeps the notified name in step with the property if it is renamed.
                OnPropertyChanged(nameof(Message));
            }
        }
    }
}
