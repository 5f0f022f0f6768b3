/*
 * Tracks one cancellation request for long-running work, together with whether it was a forced
 * close. The token source is created only when Cancel needs one; until then, the checking methods
 * report the work as not cancelled. Reset cancels and disposes the current source before replacing
 * the field.
 */
using System.Threading;
using AlneNex.One.Commons.Interfaces;
using Support;

namespace AlneNex.One.Commons.Services
{
    public sealed class CancellationManagerService : ICancellationManagerService
    {
        private CancellationTokenSource cancellationTokenSource;

        private bool forceClosed;

        public CancellationManagerService()
        {
        }

        public void Cancel(bool forceClosed = false)
        {
            // The flag is stored even when cancellation was already requested, so a later call can
            // overwrite it.
            this.forceClosed = forceClosed;
            if (!this.TokenSource.IsCancellationRequested)
            {
                this.TokenSource.Cancel();
            }
        }

        public void Reset()
        {
            // If no source exists yet, Reset returns early and leaves forceClosed unchanged.
            if (this.cancellationTokenSource == null)
            {
                return;
            }

            forceClosed = false;
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            cancellationTokenSource = null;
        }

        private CancellationTokenSource TokenSource
        {
            get
            {
                if (cancellationTokenSource == null)
                {
                    cancellationTokenSource = new CancellationTokenSource();
                }

                return cancellationTokenSource;
            }
        }

        public void ThrowIfCancellationRequested()
        {
            // This reads the field rather than TokenSource, so checking for cancellation never
            // creates a source; with no source, nothing throws.
            var tokenSource = this.cancellationTokenSource;
            if (tokenSource == null)
            {
                return;
            }

            CancellationToken token = tokenSource.Token;
            token.ThrowIfCancellationRequested();
        }

        public bool IsCancellationRequested()
        {
            var tokenSource = this.cancellationTokenSource;
            if (tokenSource == null)
            {
                return false;
            }

            return tokenSource.IsCancellationRequested;
        }

        public bool IsForceClosed()
        {
            return this.forceClosed;
        }
    }
}
