using System;

namespace AlneNex.One.QuickViews.Helpers
{
    public sealed class ErrorObject : IEquatable<ErrorObject>
    {
        // the message of the outcome
        private string _message;
        // the type of the outcome
        private ErrorType _errorType;
        /// <summary>
        /// Initializer method creats a instance of ErrorObject
        /// </summary>
        /// <param name="message">Message-text for the operation outcome</param>
        /// <param name="errorType">Type of the Outcome-Message</param>
        public ErrorObject(string message, ErrorType errorType = ErrorType.Error)
        {

            Message = message;
            ErrorType = errorType;
        }
        public ErrorObject() { }
        public ErrorType ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// Return the name of the type and the filled message value 
        /// </summary>
        /// <returns> 'type of ErrorObject' + newline + 'message'</returns>
        public override string ToString()
        {
            return this.GetType().ToString() + "\n" + _message;
        }

        public bool Equals(ErrorObject? other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return ToString().Equals(other.ToString());
        }
    }
}
