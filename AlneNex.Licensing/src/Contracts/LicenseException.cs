/*
 * Reports a licensing failure to the caller as a message-only exception.
 */
using System;

namespace AlneNex.Licensing.Contracts
{
    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message)
        {

        }
    }
}
