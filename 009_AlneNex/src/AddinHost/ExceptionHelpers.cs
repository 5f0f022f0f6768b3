/*
 * Unwrap and RethrowUnwrapped both take an error from reflected code past its
 * TargetInvocationException wrapper; Unwrap returns it for inspection, while RethrowUnwrapped
 * sends it through Enumerator.Capture to Stitcher.Throw.
 */
using System;
using System.Reflection;

namespace AddinHost
{
    // Helpers for exceptions raised through reflection.
    internal static class ExceptionHelpers
    {
        // Rethrow the exception without the TargetInvocationException wrapper.
        public static void RethrowUnwrapped(Exception exception)
        {
            // The exception is unwrapped first, so Stitcher.Throw receives the captured inner
            // error rather than the wrapper.
            Stitcher.Throw(Enumerator.Capture(Unwrapper.Unwrap(exception)));
        }

        // If the exception is a TargetInvocationException, return the inner exception.
        public static Exception Unwrap(Exception exception)
        {
            // Both conditions are needed: a wrapper with no inner exception has nothing to unwrap.
            if (ReflectionExceptions.AsTargetInvocation(exception) is TargetInvocationException invocation &&
                    Executor.GetInnerException(invocation) != null)
            {
                // Unwrap the TargetInvocationException
                return Unwrapper.Unwrap(Executor.GetInnerException(invocation));
            }
            // Exceptions that are not wrappers, or wrappers without an inner exception, come back
            // unchanged.
            return exception;
        }
    }
}
