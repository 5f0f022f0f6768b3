using System;

namespace AlneNex.Licensing.Contracts
{
    /// <summary>
    /// Represents the license exception class.
    /// </summary>
    public class LicenseException : Exception
    {
        /// <summary>
        /// Sets the exception message.
        /// </summary>
        /// <param name="message">
        /// The exception message to assign.
        /// </param>
        public LicenseException(string message)
            : base(message)
        {
        }
    }
}
