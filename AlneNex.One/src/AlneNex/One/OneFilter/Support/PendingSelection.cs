/*
 * A selection the Selections Manager passed on before the tab that lists it could take it (written
 * from its callers, the pane's list, the window's view model and the Rule Filters tab): the pane
 * passes a pick on, published at once while a filter window is open, and kept until that tab takes
 * it. The tab is built only when first shown, after the window's view model has switched to it on
 * the pick (the next window does so on the kept pick); once it listens, it takes the pick and
 * publishes its index again under its message. A closing window drops what is kept.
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
        /// Passes a pick on under its message: at once while a filter window is open; either way
        /// it waits for the tab that lists it (a later pick replaces a waiting one).
        /// </summary>
        internal static void Pass(int index, Context context)
        {
            pending = new PendingSelection { index = index, context = context };
            if (InitViewModel.IsInitialized)
                pending.Apply();
        }

        /// <summary>The waiting selection, or null, left waiting.</summary>
        internal static PendingSelection Waiting => pending;

        /// <summary>The waiting selection under that message, which then no longer waits, or null.</summary>
        internal static PendingSelection Take(Context context)
        {
            var selection = pending?.context == context ? pending : null;
            if (selection is not null)
                pending = null;
            return selection;
        }

        /// <summary>Drops the waiting selection.</summary>
        internal static void Drop() => pending = null;

        internal void Apply() => EventAggregator.Instance.Publish(index, context);
    }
}
