/*
 * Unwrap and RethrowUnwrapped both take an error from reflected code past its
 * TargetInvocationException wrapper; Unwrap returns it for inspection, while RethrowUnwrapped
 * rethrows it with its original stack trace.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace AddinHost
{
    // Helpers for exceptions raised through reflection.
    internal static class ExceptionHelpers
    {
        // Rethrow the exception without the TargetInvocationException wrapper.
        public static void RethrowUnwrapped(Exception exception)
        {
            // The exception is unwrapped first, so the captured inner error is thrown rather than
            // the wrapper.
            ExceptionDispatchInfo.Capture(Unwrap(exception)).Throw();
        }

        // If the exception is a TargetInvocationException, return the inner exception.
        public static Exception Unwrap(Exception exception)
        {
            // Both conditions are needed: a wrapper with no inner exception has nothing to unwrap.
            if (exception is TargetInvocationException invocation &&
                    invocation.InnerException != null)
            {
                // Unwrap the TargetInvocationException
                return Unwrap(invocation.InnerException);
            }
            // Exceptions that are not wrappers, or wrappers without an inner exception, come back
            // unchanged.
            return exception;
        }
    }
}
