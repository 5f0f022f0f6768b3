/*
 * Holds a validation message and its severity as a ValidationResult's ErrorContent, which the
 * error converters read back for colour, text and type.
 */
namespace AlneNex.One.UnitTextBox.UI.Validation
{
    public class ErrorObject
    {
        public ErrorObject(string message, ErrorType errorType = ErrorType.Error)
        {
            Message = message;
            ErrorType = errorType;
        }

        /// <summary>
        /// Leaves Message null and ErrorType at its default.
        /// </summary>
        public ErrorObject()
        {
        }

        private ErrorType _ErrorType;
        public ErrorType ErrorType
        {
            get { return _ErrorType; }
            set { _ErrorType = value; }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        /// <summary>
        /// Gives the severity name, a line break, then the message.
        /// </summary>
        public override string ToString()
        {
            return ErrorType.ToString() + "\n" + Message;
        }
    }
}
