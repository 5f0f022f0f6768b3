/*
 * Holds a validation message with an ErrorType (Error by default) and serves as the ErrorContent
 * that the converters and view models read. Equality compares the type and the message as text.
 */
using System;
using System.ComponentModel;

namespace AlneNex.License.ErrorTemplate;

public sealed class ErrorObject : IEquatable<ErrorObject>
{
    public ErrorObject(string message, ErrorType errorType = ErrorType.Error)
    {
        this.Message = message;
        this.ErrorType = errorType;
    }

    public ErrorObject()
    {
    }

    private ErrorType _errorType;
    private string _message;

    public ErrorType ErrorType { get => _errorType; set => _errorType = value; }
    public string Message { get => _message; set => _message = value; }

    public override string ToString()
    {
        return this.ErrorType.ToString() + "\n" + this.Message;
    }

    public bool Equals(ErrorObject? other)
    {
        if (other == null)
            return false;

        // Two instances with the same type and message are equal, so List.Contains in AddError
        // treats them as duplicates.
        return ReferenceEquals(this, other) || this.ToString() == other.ToString();
    }
}
