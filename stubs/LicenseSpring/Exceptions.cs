// Stand-in for the LicenseSpring licensing SDK (licence server): the exceptions through which it
// reports a refusal.
using System;

namespace LicenseSpring
{
    public class LicenseSpringException : Exception
    {
        public LicenseSpringException(string message, string errorCode = null) : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>The server's code for the failure.</summary>
        public string ErrorCode { get; }
    }

    public class LicenseActivationException : LicenseSpringException
    {
        public LicenseActivationException(string message, string errorCode = null) : base(message, errorCode) { }
    }

    public class LicenseNotFoundException : LicenseSpringException
    {
        public LicenseNotFoundException(string message) : base(message) { }
    }

    public class LicenseExpiredException : LicenseSpringException
    {
        public LicenseExpiredException(string message) : base(message) { }
    }

    public class TrialLicenseExpiredException : LicenseExpiredException
    {
        public TrialLicenseExpiredException(string message) : base(message) { }
    }
}
