/*
 * A selection the Selections Manager passed on before the filter window could take it (written from
 * its callers, the pane's list and the window's view model): the pane passes a pick on, published
 * at once while a filter window is open and else kept; taken once by the next window, it is applied
 * by publishing its index again under its message, now that the window's tabs listen.
 */
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using Support;

namespace AlneNex.One.OneFilter
{
    internal sealed class PendingSelection
    {
        private static PendingSelection pending;

        private int index;

        private Context context;

        /// <summary>
        /// Passes a pick on under its message: at once while a filter window is open, else as the
        /// selection the next window applies (a later pick replaces a waiting one).
        /// </summary>
        internal static void Pass(int index, Context context)
        {
            var selection = new PendingSelection { index = index, context = context };
            if (InitViewModel.IsInitialized)
                selection.Apply();
            else
                pending = selection;
        }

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
