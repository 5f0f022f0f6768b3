/*
 * A selection the Selections Manager passed on before the filter window could take it (written from
 * its caller, the window's view model): taken once, it is applied by publishing its index again
 * under its message, now that the window's tabs listen.
 */
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using Support;

namespace AlneNex.One.OneFilter
{
    internal sealed class PendingSelection
    {
        private static PendingSelection pending;

        private int index;

        private Context context;

        /// <summary>The waiting selection, or null; either way none waits afterwards.</summary>
        internal static PendingSelection Take()
        {
            var selection = pending;
            pending = null;
            return selection;
        }

        internal void Apply() => EventAggregator.Instance.Publish(index, context);
    }
}
