/*
 * Contract for a resettable cancellation state that work can poll or throw on, with a separate
 * forced-close flag.
 */
namespace AlneNex.One.Commons.Services
{
    public interface ICancellationManagerService
    {
        void Cancel(bool forceClosed = false);

        void Reset();

        void ThrowIfCancellationRequested();

        bool IsCancellationRequested();

        bool IsForceClosed();
    }
}
