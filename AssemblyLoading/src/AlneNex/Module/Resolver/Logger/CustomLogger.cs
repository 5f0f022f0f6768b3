/*
 * A process-wide error channel: resolver code reports caught exceptions through
 * RaiseExceptionOccurred, and every subscriber receives them. The event accessors update the
 * delegate field with a compare-and-swap loop, so concurrent subscribe and unsubscribe calls never
 * overwrite each other's changes.
 */
#region Namespaces

using System;
using System.Threading;

#endregion

namespace AlneNex.Module.Resolver.Logger
{
    public static class CustomLogger
    {

        static Action<Exception> _ExceptionOccurred;

        public static event Action<Exception> ExceptionOccurred
        {
            add
            {
                Action<Exception> current = _ExceptionOccurred;
                Action<Exception> original;
                do
                {
                    original = current;
                    var combined = (Action<Exception>)Delegate.Combine(original, value);
                    // If another thread changed the field after it was read, the swap fails,
                    // current receives the newer value and the loop retries from it.
                    current = Interlocked.CompareExchange(ref _ExceptionOccurred, combined, original);
                } while (current != original);
            }
            remove
            {
                Action<Exception> current = _ExceptionOccurred;
                Action<Exception> original;
                do
                {
                    original = current;
                    // Removing a handler that was never added leaves the list unchanged.
                    var remaining = (Action<Exception>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref _ExceptionOccurred, remaining, original);
                } while (current != original);
            }
        }

        internal static void RaiseExceptionOccurred(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            // Reading the field once means a concurrent unsubscribe cannot null it between the
            // check and the call. With no subscribers, the exception is dropped.
            Action<Exception> exceptionOccurred = _ExceptionOccurred;
            exceptionOccurred?.Invoke(ex);
        }
    }
}
